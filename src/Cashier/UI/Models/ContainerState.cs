/*
 * Counter kept in an exclusive container's Tag; the container is open while OpeningCount exceeds
 * zero.
 */
namespace Cashier.UI.Models
{
    public class ContainerState
    {
        public int OpeningCount { get; set; }

        /// <summary>
        /// <para>当前面板可见性包含以下条件</para>
        /// <para>OpeningCount 大于0则为真</para>
        /// </summary>
        public bool IsOpen => OpeningCount > 0;
    }
}
