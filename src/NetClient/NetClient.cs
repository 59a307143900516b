/*
 * Sends and receives framed TCP messages, each an 8-byte header (command id then total length,
 * both Int32 in the host's BitConverter byte order) followed by a body. Connect opens the socket
 * and starts one asynchronous header read; RecvCallback finishes that header, reads the body
 * synchronously on the callback thread, queues a tagNetMsg and re-arms the next read, so one read
 * chain per connection feeds the shared synchronized queue. Callers poll RecvMsg from their own
 * thread and frame outgoing data with Send.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Net.Sockets;
using System.IO;

namespace NetClient
{
    /// <summary>
    /// A received message: _iSize is the full frame length including the 8-byte header, while
    /// _Buffer holds only the body, so its length is _iSize - 8.
    /// </summary>
    public class tagNetMsg
    {
        public int _iCmd;
        public int _iSize;
        public byte[] _Buffer;
        public tagNetMsg(int iBufSize)
        {
            _iCmd = 0;
            _iSize = 0;
            _Buffer = new byte[iBufSize];
        }
    };

    class StateObj
    {
        /// <summary>
        /// Eight bytes is exactly one header (4 for the command, 4 for the length), so each
        /// asynchronous read targets one header.
        /// </summary>
        public static int kMaxRecvSize = 8;
        public byte[] _Buffer = new byte[kMaxRecvSize];
        public TcpClient _Client;
        public int _iRdSize;           
    };

    public class NetClient
    {
        private TcpClient _tcpClient;
        private NetworkStream _netStream;
        private Queue _msgQueue;

        private String strIp;
        private int iPort;
        private bool _bLock;
        public NetClient(String strIp_, int iPort_)
        {
            strIp = strIp_;
            iPort = iPort_;
        }

        public void Connect()
        {
            try
            {
                _tcpClient = new TcpClient(strIp, iPort);
                if (_tcpClient != null)
                {
                    _netStream = _tcpClient.GetStream();
                    // The queue is written from the receive callback thread and read by RecvMsg
                    // callers, hence the synchronized wrapper; it exists only after a successful
                    // connect.
                    _msgQueue = Queue.Synchronized(new Queue());
                    AsyncRecv(_tcpClient);
                }
            }
            catch (Exception e)
            {
                // On failure the fields may stay null, so IsConnection reports false and RecvMsg
                // returns null.
                Console.WriteLine(e.Message.ToString());
            }
        }

        public void DisConnect()
        {
            if (_tcpClient != null)
            {
                _netStream.Close();
                _tcpClient.Close();
            }
        }

        public bool ReConnect()
        {
            // Reconnecting reuses the address from a prior successful Connect; without one there
            // is nothing to reopen.
            if (_tcpClient == null || _netStream == null)
            {
                return false;
            }

            try
            {
                _netStream.Close();
                _tcpClient.Close();

                _tcpClient = new TcpClient(strIp, iPort);
                _netStream = _tcpClient.GetStream();

                // Messages from the old connection are dropped so callers only see frames from the
                // new stream.
                _msgQueue.Clear();

                AsyncRecv(_tcpClient);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message.ToString());
                return false;
            }
            return true;
        }

        public bool IsConnection()
        {
            if (_tcpClient == null)
            {
                return false;
            }
            // Uses the TcpClientEx probe rather than TcpClient.Connected, which only reflects the
            // last socket operation.
            return _tcpClient.IsConnected();
        }

        public bool Send(int iCmd, int iSize, byte[] strBuf)
        {
            if (_netStream == null || !this.IsConnection())
            {
                return false;
            }
            try
            {           
                // iSize + (sizeof(int) + sizeof(int))
                int size = iSize + 8;
                byte[] sendBuf = new byte[size];

                // cmd
                byte[] cmdBuf = BitConverter.GetBytes(iCmd);

                //lengeth  
                byte[] lengthBuf = BitConverter.GetBytes(size);

                Array.Copy(cmdBuf, 0, sendBuf, 0, 4);
                Array.Copy(lengthBuf, 0, sendBuf, 4, 4);
                // A null strBuf or one shorter than iSize throws here and is reported as false.
                Array.Copy(strBuf, 0, sendBuf, 8, iSize);

                _netStream.Write(sendBuf, 0, size);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message.ToString());
                return false;
            }
            return true;
        }

        public Object RecvMsg()
        {
            // Returns null both when no message is waiting and while _bLock is set; a returned
            // object is a tagNetMsg.
            if (_msgQueue == null || _msgQueue.Count <= 0 || _bLock)
            {
                return null;
            }
            return _msgQueue.Dequeue();
        }

        private void AsyncRecv(TcpClient client_)
        {
            StateObj state = new StateObj();
            state._Client = client_;

            NetworkStream netStream = client_.GetStream();
            if (netStream.CanRead)
            {
                try
                {
                    netStream.BeginRead(state._Buffer, 0, StateObj.kMaxRecvSize,
                        new AsyncCallback(RecvCallback), state);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message.ToString());
                }
            }
        }

        private void RecvCallback(IAsyncResult asyncRd_)
        {
            StateObj state = (StateObj)asyncRd_.AsyncState;
            if (state == null)
            {
                return;
            }
            if (state._Client == null || !state._Client.Connected || !this.IsConnection())
            {
                return;
            }

            NetworkStream netStream = state._Client.GetStream();
            // A zero result means the peer closed, and the callback ends without starting another
            // read, which stops receiving.
            int iRd = netStream.EndRead(asyncRd_);
            if (iRd > 0)
            {
                try
                {
                    // 消息头没收全时，继续读满消息头
                    while (iRd < StateObj.kMaxRecvSize)
                    {
                        // The async read may return fewer than 8 bytes, so the rest of the header
                        // is read synchronously; a closed stream mid-header ends receiving.
                        int iHeadLen = netStream.Read(state._Buffer, iRd, StateObj.kMaxRecvSize - iRd);
                        if (iHeadLen <= 0)
                        {
                            return;
                        }
                        iRd += iHeadLen;
                    }

                    // 临时存放接收到的数据
                    byte[] tmpBuf = new byte[iRd];
                    Array.Copy(state._Buffer, 0, tmpBuf, 0, iRd);

                    // 获取消息头：消息ID + 消息长度
                    byte[] tmpByte = new byte[4];

                    // 获取ID
                    Array.Copy(tmpBuf, 0, tmpByte, 0, 4);
                    int iCmd = BitConverter.ToInt32(tmpByte, 0);

                    // 获取长度
                    Array.Copy(tmpBuf, 4, tmpByte, 0, 4);
                    int iMsgLen = BitConverter.ToInt32(tmpByte, 0);
                    // A length below 8 cannot cover its own header; only the header is skipped and
                    // the next read treats following bytes as a new header.
                    if (iMsgLen < 8)
                    {
                        // 丢弃这个消息头，继续接收
                        netStream.BeginRead(state._Buffer, 0, StateObj.kMaxRecvSize,
                            new AsyncCallback(RecvCallback), state);
                        return;
                    }

                    // 剩余长度
                    int iOtherLen = iMsgLen - 8;

                    MemoryStream bodyStream = new MemoryStream();
                    NetworkStream readStream = state._Client.GetStream();
                    if (readStream.CanRead)
                    {
                        // Body bytes are pulled in chunks of at most 8192, so a frame of length
                        // 20000 needs at least three reads of the 19992-byte body.
                        byte[] readBuf = new byte[Math.Min(iOtherLen, 8192)];
                        while (iOtherLen > 0)
                        {
                            // 需要读取长度
                            int iReadLen = readStream.Read(readBuf, 0, Math.Min(readBuf.Length, iOtherLen));
                            if (iReadLen <= 0)
                            {
                                return;
                            }

                            bodyStream.Write(readBuf, 0, iReadLen);
                            iOtherLen -= iReadLen;
                        }
                    }

                    // 生成消息
                    tagNetMsg pNetMsg = new tagNetMsg(iMsgLen - 8);
                    pNetMsg._iCmd = iCmd;
                    pNetMsg._iSize = iMsgLen;

                    // 拷贝到生成的消息中
                    Array.Copy(bodyStream.GetBuffer(), 0, pNetMsg._Buffer, 0, (int)bodyStream.Length);

                    // The next BeginRead is issued only after this enqueue, so messages enter the
                    // queue in arrival order.
                    _msgQueue.Enqueue(pNetMsg);

                    // 然后继续接收
                    netStream.BeginRead(state._Buffer, 0, StateObj.kMaxRecvSize,
                        new AsyncCallback(RecvCallback), state);
                }
                catch (Exception e)
                {
                    // After a partial read the framing position is unknown, so the client is
                    // closed and IsConnection turns false.
                    Console.WriteLine(e.Message.ToString());
                    // 出错后数据流已不可信：关闭连接，让调用方看到连接已断开
                    state._Client.Close();
                }
            }
        }
    };

    public static class TcpClientEx
    {
        public static bool IsConnected(this TcpClient client)
        {
            bool lRes = false;
            try
            {
                // Poll waits 1000 microseconds; readable with zero bytes available means the peer
                // has closed, so that case yields false, as does any exception.
                lRes = (!(client.Client.Poll(1000, SelectMode.SelectRead) &&
                    (client.Client.Available == 0))) && client.Client.Connected;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message.ToString());
            }
            return lRes;
        }
    }

}
