/*
 * Fluent helpers for connection builders: folding a sequence of connected objects or roots into a
 * list builder, and tying a property-change subscription to a connection's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selrodex.Core
{
  public static class ConnectionBuilderExtensions
  {
    public static IConnectionListBuilder AddConnected<T>(
      this IConnectionListBuilder _builder, IEnumerable<T> _connecteds)
      where T : IConnected =>
      _connecteds.Aggregate(_builder, (b, x) => b.AddConnected(x));

    public static IConnectionListBuilder AddConnectedRoots<T>(
      this IConnectionListBuilder _builder, IEnumerable<T> _connecteds)
      where T : IPublicContainerRoot =>
      _connecteds.Aggregate(_builder, (b, x) => b.AddConnected(x));

    public static IConnectionBuilder<T> WithSubscriber<T>(
      this IConnectionBuilder<T> _connectionBuilder, Func<ISubscriberBuilder<T>, ISubscriberBuilder<T>> _func)
      where T : System.ComponentModel.INotifyPropertyChanged
    {
      IDisposable disposable = null;
      void update(T _component)
      {
        disposable = _func(_component.GetSubscriberBuilder()).SubscribeAndInvokeAll();
      }
      // The shared disposable holds the latest subscription. Connecting subscribes to the new
      // component and invokes the handlers at once; disconnecting disposes it and then rebuilds
      // with default(T).
      return _connectionBuilder.WithEvent((T _component) => update(_component), (T _component) => { disposable?.Dispose(); update(default(T)); });
    }
  }
}
