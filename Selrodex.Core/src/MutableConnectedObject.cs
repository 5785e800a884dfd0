/*
 * Lets the connected object behind a connection be swapped at run time: the outer container is fed
 * into an inner connector built from the current Value and rebuilt on each assignment.
 */
namespace Selrodex.Core
{
  public sealed class MutableConnectedObject<T> : IConnected where T : class, IConnected
  {
    public MutableConnectedObject()
    {
      m_Connector = new PublicContainerConnector(builder =>builder);
    }

    public T Value {
      get => m_Value;
      set {
        m_Value = value;
        m_Connector?.Dispose();
        // The new inner connector gets the last remembered container at once; while that is null,
        // nothing connects.
        m_Connector = new PublicContainerConnector(builder => Value?.CreateConnections(builder) ?? builder) { PublicContainer = m_PublicContainer };
      }
    }

    public IConnectionListBuilder CreateConnections(IConnectionListBuilder _builder) =>
        _builder
          .Add(
            p => { m_Connector.PublicContainer = p; }
          ).Add(
            p => {m_PublicContainer = p; }
          );

    private T m_Value;
    private PublicContainerConnector m_Connector;
    private IPublicContainer m_PublicContainer;
  }
}
