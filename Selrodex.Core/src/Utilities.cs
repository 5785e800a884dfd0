using System;

namespace Selrodex.Core
{
  public static class Utilities
  {
    public static int CombineHashCodes(int _hash1, int _hash2)
    {
      return ((_hash1 << 5) + _hash1) ^ _hash2;
    }

    /// <summary>
    /// Raises the event when it has handlers; a null handler list does nothing.
    /// </summary>
    public static void SafeRaiseEvent(this EventHandler _handler, object _sender, EventArgs _eventArgs)
    {
      _handler?.Invoke(_sender, _eventArgs);
    }
  }
}
