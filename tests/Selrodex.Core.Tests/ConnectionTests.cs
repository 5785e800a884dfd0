/*
 * Tests that objects get their dependencies from a PublicContainer. Client is a ConnectedObject
 * whose connection list comes from a builder function, and Part is a plain IConnected. Setting
 * PublicContainer resolves each connection and calls its setter, event hooks, changed callbacks
 * and property subscribers. Replacing the container undoes the old wiring before applying the new,
 * and Dispose undoes it without a replacement. PublicContainerConnector forwards one container to
 * root objects, connected children, a mutable slot and a callback.
 */
using System;
using System.Collections.Generic;
using Selrodex.Core;
using Xunit;

namespace Selrodex.Core.Tests
{
  /// <summary>
  /// Changes records every container passed to OnPublicContainerChanged, including the null passed
  /// on Dispose.
  /// </summary>
  public class Client : ConnectedObject
  {
    public Client(Func<IConnectionListBuilder, IConnectionListBuilder> _connections)
    {
      m_Connections = _connections;
    }
    public List<IPublicContainer> Changes { get; } = new List<IPublicContainer>();

    /// <summary>
    /// The function given to the constructor builds the connection list whenever the base class
    /// asks for it.
    /// </summary>
    protected override IConnectionListBuilder CreateConnections(IConnectionListBuilder _builder) => m_Connections(_builder);
    protected override void OnPublicContainerChanged(IPublicContainer _publicContainer) => Changes.Add(_publicContainer);

    private readonly Func<IConnectionListBuilder, IConnectionListBuilder> m_Connections;
  }

  public class Part : IConnected
  {
    public IFoo Foo;
    /// <summary>
    /// The setter stores the connected IFoo in a public field, so the tests can see it being set
    /// and later cleared.
    /// </summary>
    public IConnectionListBuilder CreateConnections(IConnectionListBuilder _builder) => _builder.Add<IFoo>(x => Foo = x);
  }

  public class ConnectionTests
  {
    private static PublicContainer ContainerWith(IFoo _foo)
    {
      var container = new PublicContainer();
      // The object is registered under the name "foo" with an empty ref, as IFoo.
      container.RegisterObject("foo", "", typeof(IFoo), _foo);
      return container;
    }

    [Fact]
    public void ConnectedObjectRewiresSettersEventsAndCallbacks()
    {
      var a = new Foo("a");
      var b = new Foo("b");
      var first = ContainerWith(a);
      var second = ContainerWith(b);
      var log = new List<string>();
      IFoo current = null;
      Action changed = () => log.Add("changed");
      // The same changed delegate goes to two IFoo connections, and the IBar connection is never
      // satisfied, so "bar" never appears in the log.
      var client = new Client(builder => builder
        .Add<IFoo>(x => current = x).WithName("foo")
          .WithEvent(x => log.Add("+" + x.Name), x => log.Add("-" + x.Name))
          .WithChanged(changed)
          .WithChanged((IFoo x) => log.Add("new " + x.Name))
        .Add<IFoo>().WithChanged(changed)
        .Add<IBar>(x => log.Add("bar")));

      client.PublicContainer = first;
      Assert.Same(a, current);
      // On connect, each step logs "changed" once, after the event hook and the typed callback.
      Assert.Equal(new[] { "+a", "new a", "changed" }, log);

      log.Clear();
      client.PublicContainer = second;
      // Assigning the same container again adds nothing to the log and no second entry to Changes.
      client.PublicContainer = second;
      Assert.Same(b, current);
      // The old object is unhooked and reported as changed before the new one is hooked.
      Assert.Equal(new[] { "-a", "changed", "+b", "new b", "changed" }, log);
      Assert.Equal(new IPublicContainer[] { first, second }, client.Changes);

      log.Clear();
      client.Dispose();
      Assert.Null(current);
      Assert.Equal(new[] { "-b", "changed" }, log);
      // Dispose reports the change with a null container as the third entry.
      Assert.Null(client.Changes[2]);
    }

    [Fact]
    public void RequiredConnectionThrowsWhenTheObjectIsMissing()
    {
      var a = new Foo("a");
      var named = new Client(builder => builder.Add<IFoo>().WithName("foo").AsRequired());
      named.PublicContainer = ContainerWith(a);
      // A required connection accepts null; it throws only when a container lacks the object.
      named.PublicContainer = null;
      Assert.Throws<InvalidOperationException>(() => named.PublicContainer = new PublicContainer());

      var unnamed = new Client(builder => builder.Add<IBar>().AsRequired());
      Assert.Throws<InvalidOperationException>(() => unnamed.PublicContainer = ContainerWith(a));
    }

    [Fact]
    public void ConnectorRewiresConnectedChildren()
    {
      var a = new Foo("a");
      var b = new Foo("b");
      var first = ContainerWith(a);
      var second = ContainerWith(b);
      IFoo rootFoo = null;
      var root = new Client(builder => builder.Add<IFoo>(x => rootFoo = x));
      var part = new Part();
      var mutable = new MutableConnectedObject<Part>();
      IPublicContainer seen = null;
      var changes = 0;
      var connector = new PublicContainerConnector(builder => builder
        .AddConnectedRoots(new[] { root })
        .AddConnected(new[] { part, null })
        .AddConnected(mutable)
        .Add(c => seen = c));
      connector.PublicContainerChanged += (_sender, _eventArgs) => changes++;

      connector.PublicContainer = first;
      Assert.Same(a, rootFoo);
      Assert.Same(a, part.Foo);
      Assert.Same(first, seen);
      var inner = new Part();
      // A value assigned to the mutable slot is connected at once to the current container.
      mutable.Value = inner;
      Assert.Same(a, inner.Foo);

      connector.PublicContainer = second;
      Assert.Same(b, rootFoo);
      Assert.Same(b, part.Foo);
      Assert.Same(b, inner.Foo);
      Assert.Same(second, seen);
      var replacement = new Part();
      mutable.Value = replacement;
      // Replacing the slot's value disconnects the previous value.
      Assert.Null(inner.Foo);
      Assert.Same(b, replacement.Foo);

      connector.Dispose();
      Assert.Null(rootFoo);
      Assert.Null(replacement.Foo);
      Assert.Null(seen);
      // The three changes are the first container, the second container and Dispose.
      Assert.Equal(3, changes);
    }

    [Fact]
    public void SubscriberFollowsTheConnectedComponent()
    {
      var a = new Foo("a");
      var b = new Foo("b");
      var seen = new List<string>();
      var client = new Client(builder => builder
        .Add<IFoo>().WithSubscriber(s => s.Subscribe(nameof(IFoo.Value), x => seen.Add(x.Name + x.Value))));

      client.PublicContainer = ContainerWith(a);
      a.Value = 1;
      client.PublicContainer = ContainerWith(b);
      a.Value = 2;
      b.Value = 3;
      client.Dispose();
      b.Value = 4;
      // On connect the subscriber reports the current value (a0, b0); a2 and b4 are missing
      // because a was dropped on the switch and b on Dispose.
      Assert.Equal(new[] { "a0", "a1", "b0", "b3" }, seen);
    }
  }
}
