/*
 * Base class for objects whose cleanup runs once, whether from Dispose, the bindable
 * DisposeCommand or the finalizer. Disposal marks the object disposed, runs managed cleanup only
 * when disposed explicitly, always runs unmanaged cleanup, then raises AfterDispose once.
 */
namespace SelsaRen.QueryExecutionPlan.DataModel
{
  using System;
  using System.Windows.Input;
  using System.Xml.Serialization;
  using Telerik.Windows.Controls;

  public abstract class Disposable : IDisposable
  {
    private bool disposed;

    public Disposable()
    {
      // These virtual calls run before any derived constructor body, so overrides must not rely on
      // fields that a derived constructor sets.
      this.InitializeCommands();
      this.InitializeData();
    }

    ~Disposable()
    {
      this.Dispose(false);
    }

    public event EventHandler AfterDispose;

    [XmlIgnore]
    public ICommand DisposeCommand { get; private set; }

    [XmlIgnore]
    public bool Disposed { get { return this.disposed; } }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void DisposeManaged()
    {
    }

    protected virtual void DisposeUnmanaged()
    {
    }

    protected virtual void InitializeCommands()
    {
      this.DisposeCommand = new DelegateCommand(this.DoDispose);
    }

    protected virtual void InitializeData()
    {
    }

    private void Dispose(bool disposing)
    {
      if (this.Disposed)
        return;

      // The flag is set before any cleanup runs, so a nested call to Dispose from a cleanup hook
      // or an AfterDispose handler returns at once.
      this.disposed = true;

      if (disposing)
        this.DisposeManaged();

      this.DisposeUnmanaged();

      this.RaiseAfterDispose();
    }

    private void DoDispose(object p)
    {
      this.Dispose();
    }

    private void RaiseAfterDispose()
    {
      if (this.AfterDispose != null)
        this.AfterDispose(this, EventArgs.Empty);

      this.AfterDispose = null;
    }
  }
}
