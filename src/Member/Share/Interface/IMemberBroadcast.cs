/*
 * Contract for anything that can play a text message given as a string.
 */
namespace Member.Share.Interface
{
    public interface IMemberBroadcast
    {
        void PlayMessage(string message);
    }
}
