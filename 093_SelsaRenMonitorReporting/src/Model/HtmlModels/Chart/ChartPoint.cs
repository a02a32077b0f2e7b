/*
 * Maps one query record into a point. Each column key is stripped of any "prefix|" part and
 * matched case-sensitively against the five known names. Columns that do not match are ignored. A
 * key such as "Sales|Y" fills Y, and "a|b|c" maps to "b".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Monitor.Reporting.Model.HtmlModels.Chart
{
    public class ChartPoint
    {
        public ChartPoint()
        {
            
        }

        public ChartPoint(Dictionary<string, object> record)
        {
            // If two keys reduce to the same name, the one enumerated later overwrites the earlier
            // value.
            foreach (var pair in record)
            {
                var key = CheckCategoricalKey(pair.Key);
                if (key == "X")
                {
                    X = pair.Value;
                }
                else if (key == "Y")
                {
                    Y = pair.Value;
                }
                else if (key == "YValueConverted")
                {
                    YValueConverted = pair.Value;
                }
                else if (key == "TemplateSerie")
                {
                    TemplateSerie = pair.Value;
                }
                else if (key == "NonTemplateSerie")
                {
                    NonTemplateSerie = pair.Value;
                }
            }
        }

        public object X { get; set; }
        public object Y { get; set; }
        public object YValueConverted { get; set; }
        public object TemplateSerie { get; set; }
        public object NonTemplateSerie { get; set; }
        /// <summary>
        /// Takes the text before the first " - ": "CPU - host1" gives "CPU". With no separator, it
        /// gives the whole string; with a null TemplateSerie, it gives null.
        /// </summary>
        public string MetricName => TemplateSerie?.ToString().Split(new[] { " - " }, StringSplitOptions.None).FirstOrDefault();

        private string CheckCategoricalKey(string key)
        {
            if (key.Split('|').Length > 1)
            {
                return key.Split('|').ElementAt(1);
            }

            return key;
        }
    }
}
