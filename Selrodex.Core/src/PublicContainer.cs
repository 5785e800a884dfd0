/*
 * Registry that maps (name, reference, interface) keys to objects, with an optional parent that is
 * asked when a lookup or unregistration misses here. RegisterObject returns a fresh token, which
 * is kept in a second dictionary so UnregisterObject can find the key again. Keyed lookups need an
 * exact interface match, while predicate lookups match on runtime type. All dictionary access
 * happens under a lock on the object dictionary.
 */
using System.Collections.Generic;

using NLog;

using System;
using System.Text;

namespace Selrodex.Core
{
  public sealed class PublicContainer : IPublicContainer, IDisposable
  {
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    public PublicContainer() : this(null) { }

    public PublicContainer(IPublicContainer _parentPublicContainer)
    {
      m_ParentPublicContainer = _parentPublicContainer;
    }

    /// <summary>
    /// Disposal only checks: leftover registrations make it throw a PublicContainerException
    /// listing their names, and an empty container does nothing.
    /// </summary>
    public void Dispose()
    {
      if (m_Objects.Count > 0)
      {
        //Something is wrong here
        //Print the missing classes
        var str = new StringBuilder();
        str.AppendLine("Object still registered:");
        foreach (var obj in m_Objects)
        {
          var item = obj.Value;
          str.AppendLine(item.Name);
        }
        throw new PublicContainerException(str.ToString());
      }
    }

    public Token RegisterObject(string _objectName, string _objectRef, Type _interfaceType, object _object)
    {
      // Checked before the lock is taken; class types are refused because keys are built from
      // interfaces.
      if (!_interfaceType.IsInterface)
      {
        throw new PublicContainerException("_interfaceType needs to be an interface");
      }

      lock (m_Objects)
      {
        //Check if it already exists
        var key = new ObjectItemKey(_objectName, _objectRef, _interfaceType);
        // A second registration with the same name, reference and interface throws instead of
        // replacing the first; the same object may still be registered under other keys.
        if (m_Objects.ContainsKey(key))
        {
          throw new PublicContainerException(string.Format("Object({0}, {1}, {2} already exists.", _objectName, _objectRef, _interfaceType));
        }

        if (!_interfaceType.IsAssignableFrom(_object.GetType()))
        {
          var message = $"The object ( {_object.GetType()}) is not an {_interfaceType}";
          Logger.Error(message);
          throw new PublicContainerException(message);
        }

        //Add it
        var objectItem = new ObjectItem(_object, _objectName, _interfaceType, _objectRef, Token.Create());
        m_Objects.Add(key, objectItem);
        m_ObjectsByToken.Add(objectItem.Token, key);

        return objectItem.Token;
      }
    }
    public void UnregisterObject(Token _token)
    {
      // The token is tested through its own boolean conversion, and an invalid one is rejected
      // before any lookup.
      if (!_token)
      {
        throw new System.ArgumentException("To unregister an object, the token must be valid.", nameof(_token));
      }

      lock (m_Objects)
      {
        // A token unknown here is passed up to the parent while this lock is still held; only a
        // container with no parent throws when the token is found nowhere.
        if (m_ObjectsByToken.TryGetValue(_token, out var objectItemKey) && m_Objects.TryGetValue(objectItemKey, out var item))
        {
          m_Objects.Remove(objectItemKey);
          m_ObjectsByToken.Remove(_token);
        }
        else if (m_ParentPublicContainer != null)
        {
          m_ParentPublicContainer.UnregisterObject(_token);
        }
        else
        {
          throw new PublicContainerException("Object not found");
        }
      }
    }

    public T ConnectToObject<T>(string _objectName) where T : class
    {
      // Looks up with an empty reference, so an object registered with a non-empty reference is
      // not found by name alone.
      return ConnectToObject<T>(_objectName, string.Empty);
    }
    public T ConnectToObject<T>(string _objectName, string _objectRef) where T : class
    {
      if (!typeof(T).IsInterface)
      {
        throw new PublicContainerException("T needs to be an interface");
      }

      lock (m_Objects)
      {
        var key = new ObjectItemKey(_objectName, _objectRef, typeof(T));
        // The key holds typeof(T), so only objects registered under exactly this interface match,
        // not ones registered under another interface they also implement.
        if (m_Objects.TryGetValue(key, out var item))
        {
          return (T)item.Object;
        }
        // A miss falls through to the parent and yields null when there is no parent.
        return m_ParentPublicContainer?.ConnectToObject<T>(_objectName, _objectRef);
      }
    }
    public T ConnectToObject<T>(Func<string, string, bool> _predicate = null) where T : class
    {
      if (!typeof(T).IsInterface)
      {
        throw new PublicContainerException("T needs to be an interface");
      }

      lock (m_Objects)
      {
        foreach (var obj in m_Objects)
        {
          var item = obj.Value;
          // Matches on runtime type, so any object implementing T qualifies whatever interface it
          // was registered under. A null predicate accepts every name and reference, and the first
          // match in dictionary enumeration order wins.
          if (item.Object is T t && (_predicate?.Invoke(obj.Key.Name, obj.Key.Ref) ?? true))
          {
            return t;
          }
        }
      }

      return m_ParentPublicContainer?.ConnectToObject<T>(_predicate);
    }

    public T ConnectToObjectOrThrow<T>(string _objectName) where T : class
    {
      var obj = this.ConnectToObject<T>(_objectName);
      // A null result, after the parent chain has also missed, becomes a
      // MissingPublicContainerObjectException that names the object and type.
      if (obj == default(T))
      {
        throw new MissingPublicContainerObjectException("Missing an object named " + _objectName + " of type " + typeof(T).FullName + " in the IPublicContainer.");
      }
      return obj;
    }

    public T ConnectToObjectOrThrow<T>(string _objectName, string _objectRef) where T : class
    {
      var obj = this.ConnectToObject<T>(_objectName, _objectRef);
      if (obj == default(T))
      {
        throw new MissingPublicContainerObjectException("Missing an object named " + _objectName + " with the reference " + _objectRef + " of type " + typeof(T).FullName + " in the IPublicContainer.");
      }
      return obj;
    }

    public T ConnectToObjectOrThrow<T>(Func<string, string, bool> _predicate = null) where T : class
    {
      var obj = this.ConnectToObject<T>(_predicate);
      if (obj == default(T))
      {
        throw new MissingPublicContainerObjectException("Missing an object of type " + typeof(T).FullName + " in the IPublicContainer.");
      }
      return obj;
    }

    private readonly IPublicContainer m_ParentPublicContainer;
    private readonly Dictionary<ObjectItemKey, ObjectItem> m_Objects = new Dictionary<ObjectItemKey, ObjectItem>();
    private readonly Dictionary<Token, ObjectItemKey> m_ObjectsByToken = new Dictionary<Token, ObjectItemKey>();

    #region Private Classes

    /// <summary>
    /// Dictionary key. Equals is not overridden, so keys are compared by the default field-wise
    /// struct equality over the three strings and the cached hash; the interface is kept by its
    /// full name.
    /// </summary>
    private struct ObjectItemKey
    {
      public ObjectItemKey(string _name, string _ref, Type _interface)
      {
        Name = _name;
        Ref = _ref;
        InterfaceFullName = _interface.FullName;
        // Name and reference must be non-null because their hash codes are taken here; the
        // combined hash is computed once and returned by GetHashCode.
        m_HashCode = Utilities.CombineHashCodes(
          Name.GetHashCode(), Utilities.CombineHashCodes(Ref.GetHashCode(), InterfaceFullName.GetHashCode()));
      }

      public readonly string Name { get; }
      public readonly string Ref { get; }
      public readonly string InterfaceFullName { get; }

      public override int GetHashCode()
      {
        return m_HashCode;
      }
      public override string ToString()
      {
        return string.IsNullOrEmpty(Ref) ? (Name ?? "") : Name + "(" + Ref + ")";
      }

      private readonly int m_HashCode; // Store the hash code for faster lookups
    }

    private class ObjectItem
    {
      public ObjectItem(object _object, string _name, Type _interface, string _ref, Token _token)
      {
        Object = _object;
        Name = _name;
        Interface = _interface;
        Ref = _ref;
        Token = _token;
      }
      public object Object { get; }
      public string Name { get; }
      public Type Interface { get; }
      public string Ref { get; }
      public Token Token { get; }

      public override string ToString()
      {
        return Interface.Name;
      }
    }

    #endregion
  }

}
