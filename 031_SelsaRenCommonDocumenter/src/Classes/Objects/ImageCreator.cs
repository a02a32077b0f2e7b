using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// The data model of a table page: a picture of the table with its columns beside the
    /// tables its foreign keys reference, saved as a PNG file beside the page it is shown on, and that page.
    /// </summary>
    internal static class ImageCreator
    {
        private const int BoxWidth = 220;
        private const int LineHeight = 16;
        private const int Gap = 40;

        public static void CreateImage(SqlTable table, DocFiles files, string path, string url, StringBuilder template, TopBottomContent topBottomContent)
        {
            if (table == null)
                return;
            string imageFile = Path.Combine(files.ResultPath, path + ".png").Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(Path.GetDirectoryName(imageFile));
            CreateImage(table, imageFile);

            template.Replace("<!--TABLE_NAME-->", table.Name);
            template.Replace("<!--DATA_MODEL_IMAGE-->", "<img src=\"" + Path.GetFileName(url) + ".png\" alt=\"" + table.Name + "\">");
            files.WriteResultFile(path + ".htm", template.ToString(), topBottomContent);
        }

        /// <summary>The picture alone, as a PNG in the given file; false when there is no table.</summary>
        public static bool CreateImage(SqlTable table, string imageFile)
        {
            if (table == null)
                return false;
            var referenced = new List<string>();
            foreach (SqlForeignKey foreignKey in table.ForeignKeys)
            {
                if (foreignKey.RefTable != null && !referenced.Contains(foreignKey.RefTable.Name))
                    referenced.Add(foreignKey.RefTable.Name);
            }
            var columns = new List<string>();
            foreach (SqlSubObject column in table.Columns)
                columns.Add(column.Name);

            int tableHeight = (columns.Count + 1) * LineHeight + 8;
            int height = Math.Max(tableHeight, referenced.Count * (2 * LineHeight + Gap / 2)) + 2 * Gap;
            int width = referenced.Count == 0 ? BoxWidth + 2 * Gap : 2 * BoxWidth + 3 * Gap;
            using (var bitmap = new Bitmap(width, height))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 8f))
            using (var bold = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold))
            {
                graphics.Clear(Color.White);
                var box = new Rectangle(Gap, Gap, BoxWidth, tableHeight);
                DrawBox(graphics, box, table.Name, columns, font, bold);
                int y = Gap;
                foreach (string name in referenced)
                {
                    var target = new Rectangle(2 * Gap + BoxWidth, y, BoxWidth, 2 * LineHeight);
                    DrawBox(graphics, target, name, new List<string>(), font, bold);
                    graphics.DrawLine(Pens.Gray, box.Right, box.Top + LineHeight / 2, target.Left, target.Top + LineHeight / 2);
                    y += 2 * LineHeight + Gap / 2;
                }
                bitmap.Save(imageFile, ImageFormat.Png);
            }
            return true;
        }

        private static void DrawBox(Graphics graphics, Rectangle box, string title, List<string> lines, Font font, Font bold)
        {
            graphics.FillRectangle(Brushes.AliceBlue, box.Left, box.Top, box.Width, LineHeight);
            graphics.DrawRectangle(Pens.SteelBlue, box);
            graphics.DrawString(title, bold, Brushes.Black, box.Left + 4, box.Top + 2);
            for (int i = 0; i < lines.Count; i++)
                graphics.DrawString(lines[i], font, Brushes.Black, box.Left + 4, box.Top + (i + 1) * LineHeight + 4);
        }
    }
}
