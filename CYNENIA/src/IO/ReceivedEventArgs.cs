using System;

namespace CYNENIA.IO
{
    public delegate void ReceivedEventHandler(object sender, ReceivedEventArgs e);

    /// <summary>
    /// Carries a packet received by a <see cref="PacketReceiver"/>.
    /// </summary>
    public class ReceivedEventArgs : EventArgs
    {
        public ReceivedEventArgs(DataPacket packet)
        {
            this.DataPacket = packet;
        }

        public DataPacket DataPacket { get; }
    }
}
