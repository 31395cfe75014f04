/// <summary>
/// Pairs a MessageID with a string payload; CommandRunner's msg command sends an empty string when
/// no data is given.
/// </summary>
public class Message
{
	public MessageID id;
	public string data;

	public Message(MessageID id, string data)
	{
		this.id = id;
		this.data = data;
	}
}
