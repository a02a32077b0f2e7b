/*
 * Decides when an alert may fire. It holds a target time and an optional repeat interval, and
 * reading ShouldTrigger under a lock both reports whether the target was reached and moves the
 * target on. A zero interval makes a one-shot timer that disarms after it fires. The lock is
 * rebuilt after data-contract deserialization, because field initializers do not run then.
 */
#region Using Directives

#region   Standard Namespace

using System;
using System.Runtime.Serialization;
using System.Threading;
using SelsaRen.Audit.Shared.Helpers;
using SelsaRen.Common.Logging;

#endregion
#endregion

namespace SelsaRen.Audit.Shared.Alerts
{
  [DataContract]
  public class AlertTimer : IExtensibleDataObject
  {
    #region ctor
    public AlertTimer(DateTimeOffset startTime, int repeatIntervalLength = 0, TimeUnit unit = TimeUnit.Second)
    {
      TargetTime = startTime;
      RepeatIntervalLength = repeatIntervalLength;
      RepeatIntervalUnit = unit;
    }

    public AlertTimer()
    {

    }

    public AlertTimer(AlertTimer oldAlertTimer)
    {
      CopyFrom(oldAlertTimer);
    }
    #endregion

    #region private data
    private Object m_timerLock=new object();
    #endregion

    #region public data
    public ExtensionDataObject ExtensionData { get; set; }
  
    [DataMember(Order = 201501)]
    public int RepeatIntervalLength { get; set; }
    [DataMember(Order = 201501)]
    public TimeUnit RepeatIntervalUnit { get; set; }
    public bool ShouldTrigger
    {
      get
      {
        if (m_timerLock == null)
        {
          Logger.Debug("[Thread: {0}] The locking object is null.", Thread.CurrentThread.ManagedThreadId);
          return false;
        }
      
        // Reading has a side effect: a true result uses up the trigger. Example: with a target of
        // 10:00, a 15-minute interval and a read at 10:40, the target moves through 10:15 and
        // 10:30 to 10:45, and the read returns true once, skipping the missed intervals.
        lock (m_timerLock)
        {
          DateTimeOffset dtCurrent = DateTimeOffset.Now;
          if (RepeatIntervalLength == 0)
          {
            if (TargetTime == DateTimeOffset.MinValue ||
                dtCurrent < TargetTime)
            {
              return false;
            }

            // MinValue marks a one-shot timer that has fired, so later reads return false.
            TargetTime = DateTimeOffset.MinValue;
            return true;
          }
          if (dtCurrent < TargetTime)
          {
            return false;
          }
          while (TargetTime <= dtCurrent)
          {
            TargetTime = TimeHelper.AddTimeUnits(TargetTime, RepeatIntervalLength,RepeatIntervalUnit);
          }

          return true;
        }    
      }
    }


    [DataMember]
    [System.Xml.Serialization.XmlIgnore]
    public DateTimeOffset TargetTime { get; set; }

    [Obsolete("TimeSpan is obsolete, use RepeatIntervalLength and RepeatIntervalUnit to set recurrence")]
    [DataMember]
    public TimeSpan TimeSpan
    {
      get { return TimeHelper.TimeSpanFromTimeUnits(RepeatIntervalLength, RepeatIntervalUnit); }
      set
      {
        // The cast drops fractional seconds, so 90.7 seconds becomes 90.
        RepeatIntervalLength = (int) value.TotalSeconds;
        RepeatIntervalUnit = TimeUnit.Second;
      }
    }
    #endregion
    #region public functions
    public void CopyFrom(AlertTimer model)
    {
      TargetTime = model.TargetTime;
      RepeatIntervalLength = model.RepeatIntervalLength;
      RepeatIntervalUnit = model.RepeatIntervalUnit;
    }
    #endregion
    [OnDeserialized]
    void OnDeserialized(StreamingContext c)
    {
      m_timerLock = new object();
    }
  }
}
