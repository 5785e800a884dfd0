/*
 * Defines the IFoo/IBar test doubles used by both test classes, and tests PublicContainer itself.
 * Objects are registered under a name, a ref and an interface type, and a token is returned for
 * unregistering. Lookups search the container and then its parent. The tests also cover rejected
 * registrations, the throwing lookups and the check Dispose makes for objects still registered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Selrodex.Core;
using Xunit;

namespace Selrodex.Core.Tests
{
  public interface IFoo : INotifyPropertyChanged
  {
    string Name { get; }
    int Value { get; }
  }

  public interface IBar
  {
  }

  /// <summary>
  /// Value raises PropertyChanged on every set, even when the value is unchanged, which is what the
  /// subscriber test observes.
  /// </summary>
  public class Foo : IFoo
  {
    public Foo(string _name)
    {
      Name = _name;
    }
    public event PropertyChangedEventHandler PropertyChanged;
    public string Name { get; }
    public int Value
    {
      get => m_Value;
      set
      {
        m_Value = value;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
      }
    }
    private int m_Value;
  }

  public class Bar : IBar
  {
  }

  public class PublicContainerTests
  {
    [Fact]
    public void RegisterAndUnregisterByNameRefAndInterface()
    {
      var parent = new PublicContainer();
      var child = new PublicContainer(parent);
      var a = new Foo("a");
      var b = new Foo("b");
      var bar = new Bar();
      // The same name with different refs ("" and "r") registers as separate entries.
      var tokenA = child.RegisterObject("x", "", typeof(IFoo), a);
      var tokenB = child.RegisterObject("x", "r", typeof(IFoo), b);
      var tokenBar = parent.RegisterObject("x", "", typeof(IBar), bar);
      Assert.Same(a, child.ConnectToObject<IFoo>("x"));
      Assert.Same(b, child.ConnectToObject<IFoo>("x", "r"));
      Assert.Same(bar, child.ConnectToObject<IBar>("x"));

      child.UnregisterObject(tokenA);
      // A token the child does not own is handed on to the parent.
      child.UnregisterObject(tokenBar);
      // After unregistering, the child also finds nothing in the parent under "x".
      Assert.Null(child.ConnectToObject<IFoo>("x"));
      Assert.Null(child.ConnectToObject<IBar>("x"));
      Assert.Same(b, child.ConnectToObject<IFoo>("x", "r"));
      child.UnregisterObject(tokenB);
    }

    [Fact]
    public void RegisterAndUnregisterRejectWhatTheContainerCannotHold()
    {
      var container = new PublicContainer();
      var a = new Foo("a");
      var token = container.RegisterObject("x", "r", typeof(IFoo), a);

      // The rejections are a duplicate name, ref and type, a class type instead of an interface,
      // and an interface the object does not implement.
      Assert.Throws<PublicContainerException>(() => container.RegisterObject("x", "r", typeof(IFoo), new Foo("b")));
      Assert.Throws<PublicContainerException>(() => container.RegisterObject("y", "", typeof(Foo), a));
      Assert.Throws<PublicContainerException>(() => container.RegisterObject("y", "", typeof(IBar), a));

      // A default Token is an argument error; a token that was already unregistered raises a
      // PublicContainerException instead.
      Assert.Throws<ArgumentException>(() => container.UnregisterObject(default(Token)));
      container.UnregisterObject(token);
      Assert.Throws<PublicContainerException>(() => container.UnregisterObject(token));
    }

    [Fact]
    public void LookupsSearchHereThenInTheParent()
    {
      var parent = new PublicContainer();
      var child = new PublicContainer(parent);
      var a = new Foo("a");
      var b = new Foo("b");
      var c = new Foo("c");
      parent.RegisterObject("foo", "", typeof(IFoo), a);
      parent.RegisterObject("foo", "r", typeof(IFoo), b);
      child.RegisterObject("other", "", typeof(IFoo), c);

      Assert.Same(a, child.ConnectToObject<IFoo>("foo"));
      Assert.Same(b, child.ConnectToObject<IFoo>("foo", "r"));
      // With no name given, the child's own IFoo is found before the parent's.
      Assert.Same(c, child.ConnectToObject<IFoo>());
      Assert.Same(b, child.ConnectToObject<IFoo>((_name, _ref) => _ref == "r"));
      Assert.Null(child.ConnectToObject<IFoo>("missing"));
      Assert.Null(child.ConnectToObject<IBar>());
      // A lookup by class type throws; it does not return null.
      Assert.Throws<PublicContainerException>(() => child.ConnectToObject<Foo>("foo"));
      Assert.Throws<PublicContainerException>(() => child.ConnectToObject<Foo>());
    }

    [Fact]
    public void OrThrowLookupsReportMissingObjects()
    {
      var container = new PublicContainer(new PublicContainer());
      var a = new Foo("a");
      container.RegisterObject("foo", "r", typeof(IFoo), a);

      // The ref is part of the key: "foo" with no ref, or with "s", does not match the entry
      // registered with "r".
      Assert.Same(a, container.ConnectToObjectOrThrow<IFoo>("foo", "r"));
      Assert.Same(a, container.ConnectToObjectOrThrow<IFoo>());
      Assert.Throws<MissingPublicContainerObjectException>(() => container.ConnectToObjectOrThrow<IFoo>("foo"));
      Assert.Throws<MissingPublicContainerObjectException>(() => container.ConnectToObjectOrThrow<IFoo>("foo", "s"));
      Assert.Throws<MissingPublicContainerObjectException>(() => container.ConnectToObjectOrThrow<IBar>());
    }

    [Fact]
    public void DisposeReportsObjectsStillRegistered()
    {
      var container = new PublicContainer();
      var token = container.RegisterObject("left", "", typeof(IFoo), new Foo("a"));

      // Dispose refuses while objects are still registered and names them in the message; once
      // they are unregistered it succeeds.
      var exception = Assert.Throws<PublicContainerException>(() => container.Dispose());
      Assert.Contains("left", exception.Message);
      container.UnregisterObject(token);
      container.Dispose();
    }
  }
}
