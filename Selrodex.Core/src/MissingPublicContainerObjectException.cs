/*
 * Signals that a ConnectToObjectOrThrow lookup found nothing; required connections catch it and
 * rethrow it as an InvalidOperationException.
 */
using System;

namespace Selrodex.Core
{
  public class MissingPublicContainerObjectException : Exception
  {
    public MissingPublicContainerObjectException() : base()
    {
    }
    public MissingPublicContainerObjectException(string _message) : base(_message)
    {
    }
    public MissingPublicContainerObjectException(string _message, Exception _inner) : base(_message, _inner)
    {
    }
  }
}
