using System;

/// <summary>
/// The message bus (MessageBus): handlers subscribe per message type and receive each message
/// dispatched as that type.
/// </summary>
internal interface IMessageChannel
{
    void Dispatch<T>(T message) where T : IMessage;

    void Subscribe<T>(Action<T> handler);
}

internal interface IMessageBus : IMessageChannel
{
    void Dispatch<T>(T message) where T : IMessage;

    void Subscribe<T>(Action<T> handler);

    void Unsubscribe<T>(Action<T> handler);
}

/// <summary>A message sent on the bus.</summary>
internal interface IMessage
{
}

/// <summary>The message MainForm sends when the board's items change (ItemHolder).</summary>
internal abstract class SettingsGroup : IMessage
{
}
