/*
 * Base for objects that get their dependencies from a public container. Assigning PublicContainer
 * hands it to a PublicContainerConnector built from the subclass's CreateConnections, which
 * resolves and wires the declared connections. Each change is passed on to
 * OnPublicContainerChanged, and disposing clears the container, which tears the connections down.
 */
using System;

namespace Selrodex.Core
{
  public abstract class ConnectedObject : IPublicContainerRoot, IDisposable
  {
    public ConnectedObject()
    {
      // The method group is held by the connector's lazy list, so CreateConnections first runs on
      // a container change, after derived constructors have finished.
      m_PublicContainerConnector = new PublicContainerConnector(CreateConnections);
      m_PublicContainerConnector.PublicContainerChanged += PublicContainerConnector_PublicContainerChanged;
    }
    ~ConnectedObject()
    {
      Dispose(false);
    }

    public IPublicContainer PublicContainer {
      protected get => m_PublicContainerConnector.PublicContainer;
      set => m_PublicContainerConnector.PublicContainer = value;
    }

    protected abstract IConnectionListBuilder CreateConnections(IConnectionListBuilder _builder);

    /// <summary>
    /// Dispose the connector and all of the connections.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }


    protected virtual void OnPublicContainerChanged(IPublicContainer _publicContainer)
    {
    }
    protected virtual void Dispose(bool _disposing)
    {
      if (_disposing) {
        m_PublicContainerConnector.Dispose();
        // The handler is removed only after disposal, so the null container that disposal sets
        // still reaches OnPublicContainerChanged.
        m_PublicContainerConnector.PublicContainerChanged -= PublicContainerConnector_PublicContainerChanged;
      }
    }

    private void PublicContainerConnector_PublicContainerChanged(object _sender, EventArgs _eventArgs)
    {
      OnPublicContainerChanged(PublicContainer);
    }

    private readonly PublicContainerConnector m_PublicContainerConnector;
  }
}
