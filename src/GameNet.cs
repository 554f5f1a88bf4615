using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// TCP connection to the game server. Each frame is [int length][payload]; a payload is what
/// MySerializer.Serialize makes. Frames arrive on a reader thread and wait in a queue for the main thread.
/// </summary>
public class GameNet
{
    private TcpClient client;
    private NetworkStream stream;
    private Queue<byte[]> received = new Queue<byte[]>();

    public void Connect(string host, int port)
    {
        client = new TcpClient(host, port);
        client.NoDelay = true;
        stream = client.GetStream();
        Thread reader = new Thread(ReadLoop);
        reader.IsBackground = true;
        reader.Start();
    }

    public void Close()
    {
        if (client != null)
        {
            client.Close();
            client = null;
        }
    }

    public void Send(byte[] data)
    {
        if (stream == null)
        {
            Debug.LogError("GameNet: not connected, dropped " + MySerializer.GetName(data));
            return;
        }
        lock (stream)
        {
            WriteFrame(stream, data);
        }
    }

    /// <summary>
    /// The next received payload, or null when none is waiting.
    /// </summary>
    public byte[] Receive()
    {
        lock (received)
        {
            return received.Count > 0 ? received.Dequeue() : null;
        }
    }

    private void ReadLoop()
    {
        try
        {
            byte[] data;
            while ((data = ReadFrame(stream)) != null)
            {
                lock (received)
                {
                    received.Enqueue(data);
                }
            }
        }
        catch (IOException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
    }

    public static void WriteFrame(Stream s, byte[] data)
    {
        s.Write(BitConverter.GetBytes(data.Length), 0, 4);
        s.Write(data, 0, data.Length);
        s.Flush();
    }

    /// <summary>
    /// Null at the end of the stream.
    /// </summary>
    public static byte[] ReadFrame(Stream s)
    {
        byte[] head = ReadBytes(s, 4);
        return head == null ? null : ReadBytes(s, BitConverter.ToInt32(head, 0));
    }

    private static byte[] ReadBytes(Stream s, int count)
    {
        byte[] buf = new byte[count];
        int got = 0;
        while (got < count)
        {
            int n = s.Read(buf, got, count - got);
            if (n <= 0)
            {
                return null;
            }
            got += n;
        }
        return buf;
    }
}
