/*
 * Wraps another IProgressInfo and keeps its own min, max, step and counter. Text, limits and the
 * stop flag pass straight through to the wrapped object. Positions are forwarded only when they
 * fall inside [min, max). Inc moves the counter by Step and either holds it at max or wraps it
 * around when Loop is set.
 */
namespace SelsaRen.Diff.Engine
{
  public class EngineProgress : SelsaRen.Common.Dependency.IProgressInfo
  {
    private SelsaRen.Common.Dependency.IProgressInfo baseProgress;
    public SelsaRen.Common.Dependency.IProgressInfo BaseProgress
    {
      get
      {
        return baseProgress;
      }
    }

    public int Max
    {
      get
      {
        return max;
      }
      set
      {
        max = value;
      }
    }

    private int min;
    public int Min
    {
      get
      {
        return min;
      }
      set
      {
        min = value;
      }
    }

    private int max = 20;
    private int step = 1;
    public int Step
    {
      get
      {
        return step;
      }
      set
      {
        step = value;
      }
    }

    private int cur;
    public int Cur
    {
      get
      {
        return cur;
      }
      set
      {
        cur = value;
      }
    }

    private bool loop;
    public bool Loop
    {
      get
      {
        return loop;
      }
      set
      {
        loop = value;
      }
    }

    public EngineProgress(SelsaRen.Common.Dependency.IProgressInfo baseProgress)
    {
      this.baseProgress = baseProgress;
    }
    public EngineProgress(SelsaRen.Common.Dependency.IProgressInfo baseProgress, bool useLoop)
    {
      this.baseProgress = baseProgress;
      this.loop = useLoop;
    }
    public void SetText(string text)
    {
      baseProgress.SetText(text);
    }
    public void SetMin(int minValue)
    {
      this.min = minValue;
      baseProgress.SetMin(minValue);
    }
    public void SetMax(int maxValue)
    {
      this.max = maxValue;
      baseProgress.SetMax(maxValue);
    }
    public void SetTo(int value)
    {
      // Values at or above max and values below min are dropped silently. The wrapped object
      // therefore never receives max itself.
      if(value >= this.max || value < this.min)
        return;
      baseProgress.SetTo(value);
    }
    public void Inc()
    {
      // Example with max 20 and step 1: cur 20 becomes 21, which exceeds max. Without Loop it
      // falls back to 20, and SetTo(20) is then ignored. With Loop it becomes 1 and is forwarded.
      cur += step;
      if(cur > max)
      {
        if(!loop)
        {
          cur -= step;
        }
        else
        {
          cur -= max;
        }
      }
      SetTo(cur);
    }

    public void Inc(string text)
    {
      SetText(text);
      Inc();
    }

    public bool StopNeeded
    {
      get
      {
        return baseProgress.StopNeeded;
      }
      set
      {
        baseProgress.StopNeeded = value;
      }
    }
  }
}
