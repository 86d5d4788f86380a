using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace CYNENIA.IO
{
    /// <summary>
    /// Reads the stream on its own thread, tries its packet readers in the order they were added
    /// on the bytes received so far and raises <see cref="Received"/> for each packet found.
    /// Bytes that no reader takes are dropped after half a second without new data.
    /// </summary>
    public class PacketReceiver
    {
        private const int ReadTimeout = 250;
        private const int IdleTimeout = 500;

        private readonly Stream mStream;
        private readonly List<IDataPacketReader> mReaders = new List<IDataPacketReader>();
        private Thread mThread;
        private volatile bool fTerminate;

        public PacketReceiver(Stream stream, IDataPacketReader reader)
        {
            mStream = stream;
            mReaders.Add(reader);
        }

        public event ReceivedEventHandler Received;

        public void AddReader(IDataPacketReader reader)
        {
            mReaders.Add(reader);
        }

        public void Start()
        {
            if (mStream.CanTimeout)
            {
                mStream.ReadTimeout = ReadTimeout;
            }
            mThread = new Thread(Run);
            mThread.Name = "packet receiver thread";
            mThread.IsBackground = true;
            mThread.Start();
        }

        /// <summary>
        /// Stops the thread (at the latest after the next read times out).
        /// </summary>
        public void Terminate()
        {
            fTerminate = true;
            if (mThread != null && mThread != Thread.CurrentThread)
            {
                mThread.Join(2 * ReadTimeout);
            }
        }

        private void Run()
        {
            Byte[] chunk = new Byte[1024];
            MemoryStream buffer = new MemoryStream();
            DateTime lastData = DateTime.Now;
            while (!fTerminate)
            {
                int count;
                try
                {
                    count = mStream.Read(chunk, 0, chunk.Length);
                }
                catch (TimeoutException)
                {
                    if (buffer.Length > 0 && (DateTime.Now - lastData).TotalMilliseconds > IdleTimeout)
                    {
                        buffer.SetLength(0);
                    }
                    continue;
                }
                catch (Exception)
                {
                    // The stream was closed.
                    return;
                }

                if (count <= 0)
                {
                    return;
                }

                lastData = DateTime.Now;
                buffer.Write(chunk, 0, count);
                buffer = Dispatch(buffer);
            }
        }

        /// <summary>
        /// Raises every complete packet at the start of the buffer and returns the remaining bytes.
        /// </summary>
        private MemoryStream Dispatch(MemoryStream buffer)
        {
            Byte[] data = buffer.ToArray();
            int start = 0;
            bool found = true;
            while (found && start < data.Length)
            {
                found = false;
                foreach (IDataPacketReader reader in mReaders)
                {
                    MemoryStream view = new MemoryStream(data, start, data.Length - start, false);
                    DataPacket packet = reader.ReadFromStream(view);
                    if (packet != null)
                    {
                        start += (int)view.Position;
                        found = true;
                        Received?.Invoke(this, new ReceivedEventArgs(packet));
                        break;
                    }
                }
            }

            MemoryStream rest = new MemoryStream();
            rest.Write(data, start, data.Length - start);
            return rest;
        }
    }
}
