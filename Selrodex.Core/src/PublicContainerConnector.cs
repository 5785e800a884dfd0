/*
 * Resolves a fixed list of declared connections against a public container and pushes the results
 * into their setters and handlers. The list is built lazily from the builder function on first
 * use. Each container change runs UpdateConnections twice: first against null, to detach
 * everything from the old container, then against the new one. Each pass applies only the
 * connections whose component reference changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Selrodex.Core
{
  public sealed class PublicContainerConnector : IDisposable
  {
    public PublicContainerConnector(Func<IConnectionListBuilder, IConnectionListBuilder> _builder)
    {
      m_Connections = new Lazy<IPublicContainerConnection[]>(() => CreateConnections(_builder).ToArray());
    }

    public event EventHandler PublicContainerChanged;
    public IPublicContainer PublicContainer
    {
      get => m_PublicContainer;
      set
      {
        if (!ReferenceEquals(value, m_PublicContainer))
        {
          // Example: going from container A to B first resolves every connection against null, so
          // a component returned by both A and B is still detached and reattached, and setters see
          // null in between. The first assignment skips that pass because nothing is connected
          // yet.
          if (m_IsPublicContainerSet)
          {
            UpdateConnections(null);
          }
          else
          {
            m_IsPublicContainerSet = true;
          }
          m_PublicContainer = value;
          UpdateConnections(m_PublicContainer);

          OnPublicContainerChanged(EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Dispose the connector and all of the connections.
    /// </summary>
    public void Dispose()
    {
      PublicContainer = null;
    }

    private void OnPublicContainerChanged(EventArgs _eventArgs)
    {
      PublicContainerChanged.SafeRaiseEvent(this, _eventArgs);
    }
    private void UpdateConnections(IPublicContainer _publicContainer)
    {
      var connections = m_Connections.Value;

      var count = connections.Length;
      // The connection count is fixed once the lazy list exists, so both buffers are sized on the
      // first pass and reused after that.
      if (m_OldComponents.Length != count)
      {
        m_OldComponents = new IConnectedToObject[count];
      }
      if (m_ComponentCache.Length != count)
      {
        m_ComponentCache = new IConnectedToObject[count];
      }

      var newComponents = m_ComponentCache;
      for (var i = 0; i < count; i++)
      {
        // Each connection reads its previous component from the same slot of the last pass's
        // results; the slots start as null.
        newComponents[i] = connections[i].Connect(_publicContainer, m_OldComponents[i]);
      }

      var diffs = newComponents.Where((x, i) => x.IsDifferent()).ToArray();

      // Each phase runs across all changed connections before the next phase starts. Every old
      // handler is removed before any setter runs, and every setter has run before new handlers
      // attach or change callbacks fire.
      foreach (var diff in diffs)
      {
        diff.DisconnectEvents();
      }

      foreach (var diff in diffs)
      {
        diff.Set();
      }

      foreach (var diff in diffs)
      {
        diff.ConnectEvents();
      }

      // Callbacks are gathered from all changed connections and deduplicated, so an action shared
      // by several connections runs once per pass.
      foreach (var diff in diffs.SelectMany(x => x.GetOnChangedDelegates()).Distinct())
      {
        diff();
      }

      // Swaps the buffers: this pass's results become the previous components, and the old array
      // is reused for the next pass.
      m_ComponentCache = m_OldComponents;
      m_OldComponents = newComponents;
    }

    private IEnumerable<IPublicContainerConnection> CreateConnections(Func<IConnectionListBuilder, IConnectionListBuilder> _builder)
    {
      return _builder(new ConnectionListBuilder()).Build();
    }

    #region Public Classes

    /// <summary>
    /// One declared dependency on an object of interface T, with an optional name, a required flag,
    /// the setter that receives the object, connect and disconnect handlers, and change callbacks.
    /// </summary>
    public class Connection<T> : IPublicContainerConnection
    where T : class
    {
      public string Name { get; set; }
      public bool IsRequired { get; set; }

      public Action<T> Setter { get; set; }
      public (Action<T>, Action<T>) Events { get; set; }
      public List<Action> Update { get; } = new List<Action>();

      public virtual IConnectedToObject Connect(IPublicContainer _publicContainer, IConnectedToObject _old)
      {
        // Carries the previous component forward from the old result; on the first pass the old
        // result is null, and so is the previous component.
        return ConnectedFactory.Create(this, ((Connected)_old)?.Component, ConnectToObject(_publicContainer));
      }

      protected T ConnectToObject(IPublicContainer _publicContainer)
      {
        // The requirement is enforced only when a container is present; with a null container, the
        // conditional access yields null without throwing.
        if (IsRequired)
        {
          try
          {
            return
              Name != null
              ? _publicContainer?.ConnectToObjectOrThrow<T>(Name)
              : _publicContainer?.ConnectToObjectOrThrow<T>((Func<string, string, bool>)null);
          }
          catch (MissingPublicContainerObjectException ex)
          {
            throw new InvalidOperationException("Connection to object " + (Name ?? "of type " + typeof(T).Name) + " is required", ex);
          }
        }
        return
          Name != null
          ? _publicContainer?.ConnectToObject<T>(Name)
          : _publicContainer?.ConnectToObject<T>((Func<string, string, bool>)null);
      }

      static protected class ConnectedFactory
      {
        public static Connected Create(Connection<T> _connection, T _oldComponent, T _component)
        {
          return new Connected(_connection, _oldComponent, _component);
        }
      }

      protected class Connected : IConnectedToObject
      {
        public Connected(Connection<T> _connection, T _oldComponent, T _component)
        {
          OldComponent = _oldComponent;
          Connection = _connection;
          Component = _component;
        }

        public Connection<T> Connection { get; }
        public T OldComponent { get; }
        public T Component { get; }

        /// <summary>
        /// Connect handlers receive the new component and disconnect handlers the old one; neither
        /// runs for null.
        /// </summary>
        public virtual void ConnectEvents()
        {
          if (Component != null)
          {
            this.Connection.Events.Item1?.Invoke(Component);
          }
        }
        public virtual void DisconnectEvents()
        {
          if (OldComponent != null)
          {
            this.Connection.Events.Item2?.Invoke(OldComponent);
          }
        }
        public void Set()
        {
          // Unlike the handlers, the setter also runs with null, which is how a consumer learns
          // that its dependency is gone.
          this.Connection.Setter?.Invoke(Component);
        }
        public IEnumerable<Action> GetOnChangedDelegates()
        {
          return this.Connection.Update;
        }
        public bool IsDifferent()
        {
          return !ReferenceEquals(OldComponent, Component);
        }
      }
    }

    /// <summary>
    /// Connection whose component is the container itself, so its setter receives the container
    /// without any lookup.
    /// </summary>
    public class PublicContainerConnection : Connection<IPublicContainer>
    {
      public override IConnectedToObject Connect(IPublicContainer _publicContainer, IConnectedToObject _old)
      {
        return ConnectedFactory.Create(this, ((Connected)_old)?.Component, _publicContainer);
      }
    }

    public class ConnectionBuilder<T> : IConnectionBuilder<T> where T : class
    {
      private readonly ConnectionListBuilder m_Parent;
      private readonly Connection<T> m_Connection = new Connection<T>();

      public ConnectionBuilder(ConnectionListBuilder _parent)
      {
        m_Parent = _parent;
      }

      /// <summary>
      /// Called lazily from the list's Build. It only fills in the setter; earlier WithName or
      /// AsRequired calls have already configured the same Connection instance.
      /// </summary>
      public IPublicContainerConnection Build(Action<T> _setter)
      {
        m_Connection.Setter = _setter;
        return m_Connection;
      }

      #region IConnectionBuilder<T> implementation
      public IConnectionBuilder<T> WithName(string _name)
      {
        m_Connection.Name = _name;
        return this;
      }
      public IConnectionBuilder<T> WithChanged(Action _update)
      {
        m_Connection.Update.Add(_update);
        return this;
      }
      public IConnectionBuilder<T> WithChanged(Action<T> _update)
      {
        // This overload adds to the connect handler only, so it runs each time a new non-null
        // component is attached.
        m_Connection.Events = (m_Connection.Events.Item1 + _update, m_Connection.Events.Item2);
        return this;
      }
      public IConnectionBuilder<T> AsRequired()
      {
        m_Connection.IsRequired = true;
        return this;
      }
      public IConnectionBuilder<T> WithEvent(Action<T> _connect, Action<T> _disconnect)
      {
        // New handlers are combined with earlier ones, so repeated calls stack instead of
        // replacing them.
        m_Connection.Events = (m_Connection.Events.Item1 + _connect, m_Connection.Events.Item2 + _disconnect);
        return this;
      }
      public IConnectionBuilder<T1> Add<T1>(Action<T1> _setter) where T1 : class
      {
        return m_Parent.Add(_setter);
      }
      public IEnumerable<IPublicContainerConnection> Build()
      {
        return m_Parent.Build();
      }
      public IConnectionListBuilder AddConnected(IConnected _connected)
      {
        return m_Parent.AddConnected(_connected);
      }
      public IConnectionListBuilder AddConnected(IPublicContainerRoot _connected)
      {
        return m_Parent.AddConnected(_connected);
      }
      public IConnectionListBuilder Add(Action<IPublicContainer> _setter)
      {
        return m_Parent.Add(_setter);
      }

      public IConnectionBuilder<T1> Add<T1>() where T1 : class
      {
        return m_Parent.Add<T1>();
      }
      #endregion
    }

    public class ConnectionListBuilder : IConnectionListBuilder
    {
      public IEnumerable<IPublicContainerConnection> Build() => m_Builds.Select(x => x());


      public IConnectionBuilder<T> Add<T>(Action<T> _setter) where T : class
      {
        var result = new ConnectionBuilder<T>(this);
        m_Builds.Add(() => result.Build(_setter));
        return result;
      }

      public IConnectionBuilder<T> Add<T>() where T : class
      {
        var result = new ConnectionBuilder<T>(this);
        m_Builds.Add(() => result.Build(x => { }));
        return result;
      }

      public IConnectionListBuilder Add(Action<IPublicContainer> _setter)
      {
        m_Builds.Add(() => new PublicContainerConnection { Setter = _setter });
        return this;
      }

      public IConnectionListBuilder AddConnected(IConnected _connected)
      {
        // The object adds its own connections to this same list; null adds nothing.
        return _connected != null
           ? _connected.CreateConnections(this)
           : this;
      }
      public IConnectionListBuilder AddConnected(IPublicContainerRoot _connected)
      {
        // Adds a container connection that forwards each container, including null, to the root's
        // setter; a null root is skipped.
        return Add(c =>
        {
          if (_connected != null)
          {
            _connected.PublicContainer = c;
          }
        });
      }

      private readonly List<Func<IPublicContainerConnection>> m_Builds = new List<Func<IPublicContainerConnection>>();
    }

    #endregion
    #region Private variable

    private IPublicContainer m_PublicContainer;
    private bool m_IsPublicContainerSet = false;
    private IConnectedToObject[] m_OldComponents = new IConnectedToObject[] {};
    private IConnectedToObject[] m_ComponentCache = new IConnectedToObject[] {};

    readonly Lazy<IPublicContainerConnection[]> m_Connections;

    #endregion
  }
}
