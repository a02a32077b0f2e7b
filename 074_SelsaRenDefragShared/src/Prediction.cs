/*
 * Fits a least-squares straight line to an index's fragmentation and size samples. From that line
 * it forecasts how many sample steps remain until fragmentation reaches 30, 50, 75 and 100, and
 * until size reaches twice its largest sample. IsForAlert checks whether a forecast falls within
 * the next seven steps and records which one. GenerateAlert turns that record into a log entry, so
 * call the two in that order with the same type. Only the constructor taking samples computes
 * forecasts; the other constructors leave them at zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Defrag.Shared.Data;

namespace SelsaRen.Defrag.Shared
{
    public class Prediction
    {
        public Prediction()
        {
        }

        public Prediction(Index index)
        {
            this.Index = index;
            this.IndexId = index.Id;
        }

        /// <summary>
        /// Sample dates are only counted, never read, so each entry is one unit step on the x axis
        /// and samples are treated as evenly spaced. An empty list makes Max throw. A single sample
        /// gives a zero denominator and NaN forecasts.
        /// </summary>
        public Prediction(Index index, List<DateFrag> dateFrag)
        {
            this.Index = index;
            IndexId = Index.Id;

            int MaxX = dateFrag.Select(i => i.Date).Count();
            double[] yVals = dateFrag.Select(i => i.Fragmentation).ToArray();
            CalculateProgression(MaxX, yVals, PredictionType.Fragmentation);

            yVals = dateFrag.Select(i => i.Size).ToArray();
            double size = dateFrag.Select(i => i.Size).Max();
            CalculateProgression(MaxX, yVals, PredictionType.Size, size);
        }

        public Index Index { get; private set; }
        public int IndexId { get; private set; }

        /// <summary>
        /// Forecasts are counted in sample steps past the last sample and stay zero until computed.
        /// </summary>
        public double Fragmentation30 { get; set; }
        public double Fragmentation50 { get; set; }
        public double Fragmentation75 { get; set; }
        public double Fragmentation100 { get; set; }
        public double SizeDouble { get; set; }

        private PredictionAlert AlertType { get; set; }
        private PredictionType PredictionType { get; set; }

        /// <summary>
        /// A forecast counts only when it lies strictly between 0 and 7, so zero, negative, NaN and
        /// infinite values never count. Thresholds are tried from 100 down to 30, so the highest
        /// one that is due wins. For example, forecasts of 0, 2, 4.5 and 7 for 30, 50, 75 and 100
        /// select Fragmentation75, because 7 is not below 7. Any type other than Fragmentation
        /// checks size.
        /// </summary>
        public bool IsForAlert(PredictionType type)
        {
            switch (type)
            {
                case PredictionType.Fragmentation:
                {
                    if (Fragmentation100 > 0 && Fragmentation100 < 7)
                    {
                        AlertType = PredictionAlert.Fragmentation100;

                        return true;
                    }
                    else if (Fragmentation75 > 0 && Fragmentation75 < 7)
                    {
                        AlertType = PredictionAlert.Fragmentation75;

                        return true;
                    }
                    else if (Fragmentation50 > 0 && Fragmentation50 < 7)
                    {
                        AlertType = PredictionAlert.Fragmentation50;

                        return true;
                    }
                    else if (Fragmentation30 > 0 && Fragmentation30 < 7)
                    {
                        AlertType = PredictionAlert.Fragmentation30;

                        return true;
                    }

                    return false;
                }
                default:
                {
                    if (SizeDouble > 0 && SizeDouble < 7)
                    {
                        AlertType = PredictionAlert.SizeDouble;

                        return true;
                    }

                    return false;
                }
            }
        }

        /// <summary>
        /// Reads AlertType as left by the last IsForAlert call, so call that first. Index must be
        /// set, which only the two non-empty constructors do. The step count is floored in the
        /// text, so 4.5 reads as 4. Only the 100 threshold is logged as Fatal.
        /// </summary>
        public ServiceLogEntry GenerateAlert(PredictionType type)
        {
            switch (type)
            {
                case PredictionType.Fragmentation:
                {
                    switch (this.AlertType)
                    {
                        case PredictionAlert.Fragmentation30:
                            return new ServiceLogEntry()
                            {
                                Policy = "index",
                                Description = "High fragmentation",
                                Level = ServiceLogEntryLevel.Warning,
                                Message =
                                    $"Index '{Index.Name}' will reach 30% of fragmentation in next few days. Consider scheduling policy for reorganizing this index each {Math.Floor(Fragmentation30)} days.",
                                Seen = false
                            };
                        case PredictionAlert.Fragmentation50:
                            return new ServiceLogEntry()
                            {
                                Policy = "index",
                                Description = "High fragmentation",
                                Level = ServiceLogEntryLevel.Warning,
                                Message =
                                    $"Index '{Index.Name}' will reach 50% of fragmentation in next few days. Consider scheduling policy for rebuilding this index each {Math.Floor(Fragmentation50)} days.",
                                Seen = false
                            };
                        case PredictionAlert.Fragmentation75:
                            return new ServiceLogEntry()
                            {
                                Policy = "index",
                                Description = "High fragmentation",
                                Level = ServiceLogEntryLevel.Warning,
                                Message =
                                    $"Index '{Index.Name}' will reach 75% of fragmentation in next few days. Consider scheduling policy for rebuilding this index each {Math.Floor(Fragmentation75)} days.",
                                Seen = false
                            };
                        // AlertType values other than the three above, such as SizeDouble, fall
                        // through to this 100 entry.
                        case PredictionAlert.Fragmentation100:
                        default:
                            return new ServiceLogEntry()
                            {
                                Policy = "index",
                                Description = "High fragmentation",
                                Level = ServiceLogEntryLevel.Fatal,
                                Message =
                                    $"Index '{Index.Name}' will reach 100% of fragmentation in next few days. Consider scheduling policy for rebuilding this index each {Math.Floor(Fragmentation100)} days.",
                                Seen = false
                            };
                    }
                }
                default:
                {
                    return new ServiceLogEntry()
                    {
                        Policy = "index",
                        Description = "High size",
                        Level = ServiceLogEntryLevel.Warning,
                        Message =
                            $"Index '{Index.Name}' will double it's size in next few days. Consider scheduling policy for reorganizing this index each {Math.Floor(SizeDouble)} days.",
                        Seen = false
                    };
                }
            }
        }

        /// <summary>
        /// Samples sit at x = 1..MaxX. Here a is Σx² − (Σx)²/n and f is Σxy − ΣxΣy/n, so F = f/a is
        /// the slope and H is the line's value at x = MaxX, the last sample. For example, 10, 20,
        /// 30 give a = 2, f = 20, F = 10, g = 2 and h = 20, so H = 30.
        /// </summary>
        private void CalculateProgression(int MaxX, double[] yVals, PredictionType type, double size = 0)
        {
            double totalX = 0d;
            double totalY = 0d;
            double totalX2 = 0d;
            double a = 0d;
            double totalXY = 0d;

            for (int xVal = 1; xVal <= MaxX; xVal++)
            {
                double yVal = yVals[xVal - 1];
                totalXY += (xVal * yVal);
                totalX += xVal;
                totalY += yVal;
                totalX2 += xVal * xVal;
            }

            a = totalX2 - (totalX * totalX) / MaxX;

            double f = totalXY - totalX * totalY / MaxX;
            double g = totalX / MaxX;
            double h = totalY / MaxX;

            double H = h + (f / a) * (MaxX - g);
            double F = f / a;

            switch (type)
            {
                case PredictionType.Fragmentation:
                {
                    CreateFragmentationPrediction(H, F);
                    break;
                }
                default:
                {
                    CreateSizePrediction(H, F, size);
                    break;
                }
            }
        }

        private void CreateFragmentationPrediction(double H, double F)
        {
            // Each value is how many steps past the last sample the line takes to reach that
            // level; with H = 30 and F = 10 these are 0, 2, 4.5 and 7. A falling line gives
            // negative results for levels above H, and a flat line divides by zero.
            Fragmentation30 = (30 - H) / F;
            Fragmentation50 = (50 - H) / F;
            Fragmentation75 = (75 - H) / F;
            Fragmentation100 = (100 - H) / F;
        }

        private void CreateSizePrediction(double H, double F, double size)
        {
            // With a largest size of 40, H = 30 and F = 10, this gives (80 − 30) / 10 = 5 steps.
            SizeDouble = ((size * 2) - H) / F;
        }
    }
}
