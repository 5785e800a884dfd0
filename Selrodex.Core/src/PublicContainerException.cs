/*
 * Raised by PublicContainer when registration, unregistration or disposal breaks its rules, such
 * as a duplicate key.
 */
using System;

namespace Selrodex.Core
{
  public class PublicContainerException : Exception
  {
    public PublicContainerException() : base()
    {
    }
    public PublicContainerException(string _message) : base(_message)
    {
    }
    public PublicContainerException(string _message, Exception _inner) : base(_message, _inner)
    {
    }
  }
}
