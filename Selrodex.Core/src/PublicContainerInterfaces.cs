/*
 * Contracts linking the container and its consumers. Connected objects declare connections through
 * the builder interfaces, a connector turns them into IPublicContainerConnection instances, and
 * each pass produces IConnectedToObject results that apply the change.
 */
using System;
using System.Collections.Generic;


namespace Selrodex.Core
{
  public interface IConnected {
    IConnectionListBuilder CreateConnections(IConnectionListBuilder _builder);
  }

  /// <summary>
  /// Result of resolving one connection for one pass, holding the previous and the new component;
  /// the connector calls DisconnectEvents, Set and ConnectEvents only when IsDifferent is true.
  /// </summary>
  public interface IConnectedToObject
  {
    bool IsDifferent();
    void ConnectEvents();

    void DisconnectEvents();
    void Set();

    IEnumerable<Action> GetOnChangedDelegates();
  }
  /// <summary>
  /// Extends the list builder, so a chain can configure one connection and then go on adding
  /// others.
  /// </summary>
  public interface IConnectionBuilder<T> : IConnectionListBuilder
  {
    IConnectionBuilder<T> WithName(string _name);
    IConnectionBuilder<T> WithEvent(Action<T> _connect, Action<T> _disconnect);
    IConnectionBuilder<T> WithChanged(Action _changed);
    IConnectionBuilder<T> WithChanged(Action<T> _changed);
    IConnectionBuilder<T> AsRequired();
  }
  public interface IConnectionListBuilder {
    IConnectionBuilder<T> Add<T>() where T : class;
    IConnectionBuilder<T> Add<T>(Action<T> _setter) where T : class;
    IConnectionListBuilder Add(Action<IPublicContainer> _setter);
    IConnectionListBuilder AddConnected(IPublicContainerRoot _connected);
    IConnectionListBuilder AddConnected(IConnected _connected);
    IEnumerable<IPublicContainerConnection> Build();
  }
  public interface IPublicContainer
  {
    Token RegisterObject(string _objectName, string _objectRef, Type _interfaceType, object _object);
    void UnregisterObject(Token _token);

    T ConnectToObject<T>(string _objectName) where T : class;
    T ConnectToObject<T>(string _objectName, string _objectRef) where T : class;
    T ConnectToObject<T>(Func<string, string, bool> _predicate = null) where T : class;

    T ConnectToObjectOrThrow<T>(string _objectName) where T : class;
    T ConnectToObjectOrThrow<T>(string _objectName, string _objectRef) where T : class;
    T ConnectToObjectOrThrow<T>(Func<string, string, bool> _predicate = null) where T : class;
  }

  public interface IPublicContainerConnection {
    IConnectedToObject Connect(IPublicContainer _publicContainer, IConnectedToObject _old);
  }
  public interface IPublicContainerRoot
  {
    /// <summary>
    /// Set-only: a root receives the container but exposes no getter through this interface.
    /// </summary>
    IPublicContainer PublicContainer { set; }
  }
}
