/*
 * Tracks a step counter for engine progress and stores per-object-class load choices as boolean
 * options. EngineProgress advances Cur by Step within Max, either holding at the top or wrapping,
 * and passes each new value to SetTo. BooleanOption keeps its flag as the string "1" or "0" in
 * CurrentValue. DiffLoadOption maps each SqlObjClass value to a BooleanOption in a private
 * OptionGroup, keyed by the enum's ToString name. Its bulk operations walk every enum value except
 * All and go through its indexer.
 */
namespace SelsaRen.DataDiff.Engine
{
    public partial class EngineProgress : SelsaRen.Common.UI.IProgressInfo
    {
        public EngineProgress(SelsaRen.Common.UI.IProgressInfo baseProgress)
        {
            BaseProgress = baseProgress;
        }

        public EngineProgress(SelsaRen.Common.UI.IProgressInfo baseProgress, bool useLoop)
        {
            BaseProgress = baseProgress;
            // Loop decides how Inc behaves once Cur passes Max: hold at the previous value, or
            // wrap around.
            Loop = useLoop;
        }

        public SelsaRen.Common.UI.IProgressInfo BaseProgress { get; }
        public System.Int32 Cur {get; set;}
        public System.Int32 Max {get; set;} = 20;
        public System.Boolean Loop {get; set;}
        public System.Int32 Min {get; set;}
        public System.Int32 Step {get; set;} = 1;
        public System.Boolean StopNeeded {get; set;}

        public void Inc()
        {
            // With Max 20 and Step 1, Cur 20 becomes 21. Without Loop it drops back to 20. With
            // Loop it becomes 21 - 20 = 1. Wrapping subtracts Max and never consults Min.
            Cur += Step;
            if (Cur > Max)
            {
                if (!Loop)
                {
                    Cur -= Step;
                }
                else
                {
                    Cur -= Max;
                }
            }
            SetTo(Cur);
        }

        public void Inc(System.String text)
        {
            SetText(text);
            Inc();
        }

        public SelsaRen.Common.UI.Controls.IProgressUpdate ProgressUpdate {get; set;}

        public void SetMax(System.Int32 maxValue)
        {
            Max = maxValue;
        }

        public void SetMin(System.Int32 minValue)
        {
            Min = minValue;
        }

        public void SetText(System.String text) {}

        public void SetTo(System.Int32 value) {}
    }
}
namespace SelsaRen.DataDiff.Engine
{
    public class BooleanOption : SelsaRen.DataDiff.Engine.Option
    {
        internal BooleanOption(System.String aName, System.Boolean aDefault)
            : base(aName, aDefault ? "1" : "0")
        {
        }

        /// <summary>
        /// Allows a BooleanOption to be used directly as a bool. A null option throws instead of
        /// reading as false.
        /// </summary>
        public static implicit operator System.Boolean(SelsaRen.DataDiff.Engine.BooleanOption option)
        {
            if (option == null)
            {
                throw new System.ArgumentNullException("option");
            }
            return option.Value;
        }

        public static System.Boolean ToBool(SelsaRen.DataDiff.Engine.BooleanOption option)
        {
            if (option == null)
            {
                throw new System.ArgumentNullException("option");
            }
            return option.Value;
        }

        [System.Xml.Serialization.XmlAttribute]
        public System.Boolean Value
        {
            // Only the exact string "1" reads as true, so any other stored text reads as false.
            get { return CurrentValue == "1"; }
            set { CurrentValue = value ? "1" : "0"; }
        }
    }
}
namespace SelsaRen.DataDiff.Engine
{
    public class DiffLoadOption : SelsaRen.Common.Scripting.LoadOption
    {
        /// <summary>
        /// Holds one boolean option per object class that has been added, named by the class's
        /// ToString text.
        /// </summary>
        private readonly OptionGroup m_optionGroup = new OptionGroup();

        public DiffLoadOption()
        {
        }

        public override System.String AsXml
        {
            get { return m_optionGroup.AsXml; }
            set
            {
                // When HasLength reports false for the incoming XML, the existing options are kept
                // rather than replaced.
                if (!SelsaRen.DataDiff.Common.StrUtilsEx.HasLength(value))
                {
                    return;
                }
                m_optionGroup.AsXml = value;
            }
        }

        public override void Add(SelsaRen.Common.Scripting.SqlObjClass objectClass)
        {
            // Classes added without an explicit value start out selected.
            m_optionGroup.CreateBooleanOption(objectClass.ToString(), true);
        }

        public override void Add(SelsaRen.Common.Scripting.SqlObjClass objectClass, System.Boolean initialValue)
        {
            m_optionGroup.CreateBooleanOption(objectClass.ToString(), initialValue);
        }

        public override void CheckAll()
        {
            // All is skipped here and in every other enum walk in this class, so it never gets an
            // option of its own.
            foreach (SelsaRen.Common.Scripting.SqlObjClass objectClass in System.Enum.GetValues(typeof(SelsaRen.Common.Scripting.SqlObjClass)))
            {
                if (objectClass != SelsaRen.Common.Scripting.SqlObjClass.All)
                {
                    this[objectClass] = true;
                }
            }
        }

        public override void Clear()
        {
            m_optionGroup.Clear();
        }

        public override void CopyFrom(SelsaRen.Common.Scripting.LoadOption destination)
        {
            // Although the parameter is named destination, this method reads from it and writes
            // into this instance through the indexer.
            if (destination is null)
            {
                throw new System.ArgumentNullException("destination");
            }
            foreach (SelsaRen.Common.Scripting.SqlObjClass objectClass in System.Enum.GetValues(typeof(SelsaRen.Common.Scripting.SqlObjClass)))
            {
                if (objectClass != SelsaRen.Common.Scripting.SqlObjClass.All)
                {
                    this[objectClass] = destination[objectClass];
                }
            }
        }

        public override void CopyTo(SelsaRen.Common.Scripting.LoadOption destination)
        {
            if (destination is null)
            {
                throw new System.ArgumentNullException("destination");
            }
            // Clearing first means the destination afterwards holds exactly one entry per non-All
            // class, carrying this instance's current values.
            destination.Clear();
            foreach (SelsaRen.Common.Scripting.SqlObjClass objectClass in System.Enum.GetValues(typeof(SelsaRen.Common.Scripting.SqlObjClass)))
            {
                if (objectClass != SelsaRen.Common.Scripting.SqlObjClass.All)
                {
                    destination.Add(objectClass, this[objectClass]);
                }
            }
        }

        public override void Remove(SelsaRen.Common.Scripting.SqlObjClass objectClass) {}

        public override void UncheckAll()
        {
            foreach (SelsaRen.Common.Scripting.SqlObjClass objectClass in System.Enum.GetValues(typeof(SelsaRen.Common.Scripting.SqlObjClass)))
            {
                if (objectClass != SelsaRen.Common.Scripting.SqlObjClass.All)
                {
                    this[objectClass] = false;
                }
            }
        }

        public override System.Boolean this[SelsaRen.Common.Scripting.SqlObjClass objectClass]
        {
            get
            {
                // A class with no stored option reads as unselected rather than throwing.
                if (!m_optionGroup.OptionExists(objectClass.ToString()))
                {
                    return false;
                }
                return m_optionGroup.GetOptionAsBoolean(objectClass.ToString());
            }
            set
            {
                if (!m_optionGroup.OptionExists(objectClass.ToString()))
                {
                    // Setting an unknown class creates its option with the given value, so
                    // CheckAll and UncheckAll also populate an empty group.
                    Add(objectClass, value);
                    return;
                }
                m_optionGroup.SetOption(objectClass.ToString(), value);
            }
        }
    }
}
