/*
 * Parses a packed wait string into name and value pairs.
 */
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Alerts
{
    public class SingleWait
    {
        public string Name { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// Splits on commas, then each item on semicolons: "A;10,B;20" gives A=10 and B=20. Empty
        /// items, such as after a trailing comma, are skipped. An item without a semicolon throws
        /// at index 1.
        /// </summary>
        public static List<SingleWait> ExtractSingleQueries(string singlewait)
        {
            var singleWaits = new List<SingleWait>();

            if (string.IsNullOrEmpty(singlewait))
                return singleWaits;

            singlewait.Split(',').ToList().ForEach(waitsItem =>
            {
                if (string.IsNullOrEmpty(waitsItem))
                    return;

                var item = new SingleWait
                {
                    Name = waitsItem.Split(';')[0],
                    Value = waitsItem.Split(';')[1]
                };

                singleWaits.Add(item);
            });

            return singleWaits;
        }
    }
}
