// Stand-in for the game's lost empty message body: a message with no payload fields.
public class _Null : Protocol
{
}
