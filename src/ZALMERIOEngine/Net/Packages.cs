using System;
using System.Buffers.Binary;

namespace ZALMERIOEngine.Net.Sockets
{
    /// <summary>
    /// A packet to send: the command code and the body that PackageConverter wrote.
    /// The frame layout is described at the top of PackageConverter.cs.
    /// </summary>
    public class PackageOut
    {
        public int code;
        public byte[] body;

        public PackageOut(int code, byte[] body)
        {
            this.code = code;
            this.body = body ?? new byte[0];
        }

        /// <summary>
        /// The whole frame: int32 length of what follows, int32 code, int32 errCode (0 from the client), body.
        /// </summary>
        public byte[] ToBytes()
        {
            byte[] frame = new byte[12 + body.Length];
            BinaryPrimitives.WriteInt32BigEndian(new Span<byte>(frame, 0, 4), 8 + body.Length);
            BinaryPrimitives.WriteInt32BigEndian(new Span<byte>(frame, 4, 4), code);
            Buffer.BlockCopy(body, 0, frame, 12, body.Length);
            return frame;
        }
    }

    /// <summary>
    /// A received packet. errCode is an int because listeners unbox args[0] with (int).
    /// </summary>
    public class PackageIn
    {
        public int code;
        public int errCode;
        public byte[] body;

        public PackageIn(int code, int errCode, byte[] body)
        {
            this.code = code;
            this.errCode = errCode;
            this.body = body;
        }

        public bool HasBody()
        {
            return body != null && body.Length > 0;
        }
    }
}
