/*
 * Provides a StreamWriter whose stream takes writes and discards every byte, so text written
 * through it goes nowhere. The writer encodes as UTF-16 with a 1024-byte buffer, and each flush
 * hands the encoded bytes to the inner stream's Write. The inner stream reports itself as
 * write-only and not seekable. It throws InvalidOperationException for reading, seeking, length
 * and position.
 */
using System;
using System.IO;
using System.Text;

namespace GarveNor.Debug
{
  public class DebugTextWriter : StreamWriter
  {
    public DebugTextWriter() : base(new DebugOutStream(), Encoding.Unicode, 1024)
    {
    }

    private class DebugOutStream : Stream
    {
      /// <summary>
      /// The buffered bytes arrive here and are dropped; nothing is stored or forwarded.
      /// </summary>
      public override void Write(byte[] buffer, int offset, int count)
      {
        
      }

      public override bool CanRead
      {
        get
        {
          return false;
        }
      }

      public override bool CanSeek
      {
        get
        {
          return false;
        }
      }

      public override bool CanWrite
      {
        get
        {
          return true;
        }
      }

      public override void Flush()
      {

      }

      public override long Length
      {
        get
        {
          throw new InvalidOperationException();
        }
      }

      public override int Read(byte[] buffer, int offset, int count)
      {
        throw new InvalidOperationException();
      }

      public override long Seek(long offset, SeekOrigin origin)
      {
        throw new InvalidOperationException();
      }

      public override void SetLength(long value)
      {
        throw new InvalidOperationException();
      }

      public override long Position
      {
        get
        {
          throw new InvalidOperationException();
        }
        set
        {
          throw new InvalidOperationException();
        }
      }
    }
  }
}
