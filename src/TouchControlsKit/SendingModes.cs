/*
 * Lists three message-sending modes, stored as a byte, named after Unity's GameObject messaging
 * methods.
 */
namespace TouchControlsKit
{
	public enum SendingModes : byte
	{
		SendMessage,
		SendMessageUpwards,
		BroadcastMessage
	}
}
