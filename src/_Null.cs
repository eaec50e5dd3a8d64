// The game's empty message body: a message with no payload fields.
public class _Null : Protocol
{
}
