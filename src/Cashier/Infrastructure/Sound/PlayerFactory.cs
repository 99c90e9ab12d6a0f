/*
 * Each call builds a new IPlayer for the given PlayerType. CSCore has no case of its own, so it
 * falls to the default MediaPlayerPlayer, as any unlisted value does.
 */
using Shared.Services.Interface;
using Order.Main.sound;
namespace Cashier.Infrastructure.Sound
{
    public static class PlayerFactory
    {
        public enum PlayerType
        {
            MediaPlayer, MciPlayer, NAudio, CSCore
        }

        public static IPlayer CreatePlayer(PlayerType playerType)
        {
            switch (playerType)
            {
                case PlayerType.MediaPlayer: return new MediaPlayerPlayer();
                case PlayerType.MciPlayer: return new MCIPlayer();
                case PlayerType.NAudio: return new NAudioPlayer();
                default: return new MediaPlayerPlayer();
            }
        }
    }
}
