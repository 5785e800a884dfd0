using System.Threading;

namespace Selrodex.Core
{
  /// <summary>
  /// Handle that RegisterObject returns and UnregisterObject takes; each created token is unique and
  /// the default value stands for no token.
  /// </summary>
  public struct Token
  {
    private Token(long _id)
    {
      m_Id = _id;
    }

    public static Token Create()
    {
      return new Token(Interlocked.Increment(ref s_LastId));
    }

    public static bool operator !(Token _token)
    {
      return _token.m_Id == 0;
    }

    private static long s_LastId;
    private readonly long m_Id;
  }
}
