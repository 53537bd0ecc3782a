using System;
using System.IO;

namespace Jallalin.ZalnoZa.Security
{
    /// <summary>
    /// Frames messages as an int32 length (little-endian) followed by the bytes. The frames are plain
    /// while unencrypted or authenticating, and go through the cypher once the handshake's key is set.
    /// </summary>
    internal class EncryptedStream
    {
        private readonly Stream stream;
        private readonly ISymmetricKeyCypher cypher;
        private readonly object writeLock = new object();

        public EncryptedStreamState State { get; private set; }

        public EncryptedStream(Stream stream, ISymmetricKeyCypher cypher)
        {
            this.stream = stream;
            this.cypher = cypher;
            State = EncryptedStreamState.Unencrypted;
        }

        public void StartAuthentication()
        {
            State = EncryptedStreamState.Authenticating;
        }

        public void SetKey(string key)
        {
            cypher.SetKey(key);
            State = EncryptedStreamState.Encrypted;
        }

        public void Write(byte[] message)
        {
            lock (writeLock)
            {
                if (State == EncryptedStreamState.Encrypted)
                    message = cypher.Encrypt(message);
                var frame = new byte[4 + message.Length];
                BitConverter.GetBytes(message.Length).CopyTo(frame, 0);
                message.CopyTo(frame, 4);
                stream.Write(frame, 0, frame.Length);
                stream.Flush();
            }
        }

        /// <summary>
        /// Blocks for the next message; null when the other side has closed the stream.
        /// </summary>
        public byte[] Read()
        {
            var head = ReadExactly(4);
            if (head == null)
                return null;
            var message = ReadExactly(BitConverter.ToInt32(head, 0));
            if (message == null)
                return null;
            return State == EncryptedStreamState.Encrypted ? cypher.Decrypt(message) : message;
        }

        public void Close()
        {
            State = EncryptedStreamState.Closed;
            stream.Close();
        }

        private byte[] ReadExactly(int length)
        {
            var buffer = new byte[length];
            var done = 0;
            while (done < length)
            {
                var n = stream.Read(buffer, done, length - done);
                if (n <= 0)
                    return null;
                done += n;
            }
            return buffer;
        }
    }
}
