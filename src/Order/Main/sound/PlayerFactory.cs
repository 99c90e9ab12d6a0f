/*
 * Maps a PlayerType to a new IPlayer instance on each call. MediaPlayer selects
 * NAudioPlaybackService, not a class built on MediaPlayer.
 */
using Shared.Services.Interface;
namespace Order.Main.sound
{
    public static class PlayerFactory
    {
        public static IPlayer CreatePlayer(PlayerType playerType)
        {
            switch (playerType)
            {
                case PlayerType.MediaPlayer:
                    return new NAudioPlaybackService();

                case PlayerType.MciPlayer:
                    return new MCIPlayer();

                case PlayerType.NAudio:
                    return new NAudioPlayer();

                // Enum values outside the three names, e.g. from a cast integer, also get
                // NAudioPlaybackService.
                default:
                    // 默认实现
                    return new NAudioPlaybackService();
            }
        }

        public enum PlayerType
        {
            MediaPlayer,
            MciPlayer,
            NAudio
        }
    }

}
