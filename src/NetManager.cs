/*
 * Sends messages to the game server through GameNet and handles the replies. SendMsg frames each
 * message with MySerializer. Each frame, Update drains every received buffer and passes the
 * decoded message with its name to Dispatch. Dispatch builds the handler table on first use and
 * calls the handler for the message's class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The connection to the game server. Received messages are handled on the main thread, in Update,
/// by the handler registered for their class (see NetManager.Handlers).
/// </summary>
public partial class NetManager : UnitySingleton<NetManager>
{
    private GameNet gameNet = new GameNet();
    private Dictionary<Type, Action<object>> handlers;

    public GameNet GetGameNet()
    {
        return gameNet;
    }

    public void Connect(string host, int port)
    {
        gameNet.Connect(host, port);
    }

    void OnDisable()
    {
        // Closes the connection when this component is disabled.
        gameNet.Close();
    }

    public void SendMsg<T>() where T : new()
    {
        SendMsg(new T());
    }

    public void SendMsg<T>(T msg)
    {
        gameNet.Send(MySerializer.Serialize(msg));
    }

    private void On<T>(Action<T> handler)
    {
        // The wrapper casts back to T. Registering the same T again replaces the earlier handler.
        handlers[typeof(T)] = delegate(object msg) { handler((T)msg); };
    }

    void Update()
    {
        byte[] data;
        // The loop runs until Receive returns null, so every message queued so far is handled in
        // this frame.
        while ((data = gameNet.Receive()) != null)
        {
            // The name is passed on so that a message that could not be decoded can still be named
            // in the warning.
            Dispatch(MySerializer.Deserialize(data), MySerializer.GetName(data));
        }
    }

    public void Dispatch(object msg, string name)
    {
        // The table is built on first use, so handlers exist before the first message is looked
        // up.
        if (handlers == null)
        {
            handlers = new Dictionary<Type, Action<object>>();
            RegisterHandlers();
        }
        Action<object> handler;
        // A null message (unknown class) or a class with no handler both end in the warning.
        if (msg != null && handlers.TryGetValue(msg.GetType(), out handler))
        {
            handler(msg);
        }
        else
        {
            Debug.LogWarning("NetManager: no handler for " + name);
        }
    }
}
