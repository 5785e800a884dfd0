using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Selrodex.Core
{
  /// <summary>
  /// Collects handlers for the property changes of one component; SubscribeAndInvokeAll attaches
  /// them, runs each once for the current state and returns the subscription.
  /// </summary>
  public interface ISubscriberBuilder<T> where T : INotifyPropertyChanged
  {
    /// <summary>
    /// Runs the handler whenever the named property changes (or all properties are reported
    /// changed with a null or empty name).
    /// </summary>
    ISubscriberBuilder<T> Subscribe(string _propertyName, Action<T> _handler);
    IDisposable SubscribeAndInvokeAll();
  }

  public static class SubscriberBuilderExtensions
  {
    /// <summary>
    /// A null component gives a builder that subscribes to nothing and runs nothing.
    /// </summary>
    public static ISubscriberBuilder<T> GetSubscriberBuilder<T>(this T _component) where T : INotifyPropertyChanged
    {
      return new SubscriberBuilder<T>(_component);
    }

    private sealed class SubscriberBuilder<T> : ISubscriberBuilder<T> where T : INotifyPropertyChanged
    {
      public SubscriberBuilder(T _component)
      {
        m_Component = _component;
      }

      public ISubscriberBuilder<T> Subscribe(string _propertyName, Action<T> _handler)
      {
        m_Handlers.Add((_propertyName, _handler));
        return this;
      }

      public IDisposable SubscribeAndInvokeAll()
      {
        if (m_Component == null)
        {
          return new Subscription(null);
        }

        var component = m_Component;
        var handlers = m_Handlers.ToArray();
        PropertyChangedEventHandler propertyChanged = (_sender, _eventArgs) =>
        {
          foreach (var handler in handlers)
          {
            if (string.IsNullOrEmpty(_eventArgs.PropertyName) || _eventArgs.PropertyName == handler.Item1)
            {
              handler.Item2(component);
            }
          }
        };
        component.PropertyChanged += propertyChanged;
        foreach (var handler in handlers)
        {
          handler.Item2(component);
        }
        return new Subscription(() => component.PropertyChanged -= propertyChanged);
      }

      private readonly T m_Component;
      private readonly List<(string, Action<T>)> m_Handlers = new List<(string, Action<T>)>();
    }

    private sealed class Subscription : IDisposable
    {
      public Subscription(Action _unsubscribe)
      {
        m_Unsubscribe = _unsubscribe;
      }

      public void Dispose()
      {
        m_Unsubscribe?.Invoke();
        m_Unsubscribe = null;
      }

      private Action m_Unsubscribe;
    }
  }
}
