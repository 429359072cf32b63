using System.Collections.Generic;
using System.IO;
using System.Text;
using LitJson;

/// <summary>
/// A message of the simple net protocol: a protocol id and a JSON object body, built from
/// key/value pairs with Add or given whole with SetMsgDirectly. Generate turns it into the bytes
/// that go on the wire.
/// </summary>
public class SimpleMsg
{
    long protocol; //协议号
    Dictionary<string, object> values = new Dictionary<string, object>(); //数据
    string directMsg; //直接设置的JSON

    public SimpleMsg(long protocol)
    {
        this.protocol = protocol;
    }

    /// <summary>
    /// Sets one key of the JSON body. Adding a key again replaces its value.
    /// </summary>
    public void Add(string key, object value)
    {
        values[key] = value;
    }

    /// <summary>
    /// Uses the given JSON text as the body instead of the added keys.
    /// </summary>
    public void SetMsgDirectly(string msg)
    {
        directMsg = msg;
    }

    /// <summary>
    /// Frame: protocol (int64), sequence (uint32), ack (int32), needAck (1 byte), body length
    /// (int32), then the UTF-8 JSON body; numbers are little-endian.
    /// </summary>
    public byte[] Generate(uint sequence, int ack, bool needAck)
    {
        string body = directMsg != null ? directMsg : JsonMapper.ToJson(values);
        byte[] bodyBytes = Encoding.UTF8.GetBytes(body);

        MemoryStream stream = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(stream);
        writer.Write(protocol);
        writer.Write(sequence);
        writer.Write(ack);
        writer.Write(needAck);
        writer.Write(bodyBytes.Length);
        writer.Write(bodyBytes);
        writer.Flush();
        return stream.ToArray();
    }
}
