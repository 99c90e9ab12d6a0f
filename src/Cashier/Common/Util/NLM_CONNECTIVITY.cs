namespace Cashier.Common.Util;

/// <summary>
///     网络联通状况
/// </summary>
[Flags]
public enum NLM_CONNECTIVITY
{
    /// <summary>
    ///     0x00  已断开连接，它包括断电,驱动未加载等情况
    /// </summary>
    NLM_CONNECTIVITY_DISCONNECTED = 0x0000,

    /// <summary>
    ///     0x01  电脑上的的IPv4网络未实现， but only as a local network(locally scoped).
    ///     Local networks have an address but no default gateway.
    ///     插上网线，路由器没上网就会这样
    /// </summary>
    NLM_CONNECTIVITY_IPV4_NOTRAFFIC = 0x0001,

    /// <summary>
    ///     0x02  IPv6 is operational only as a local network.
    /// </summary>
    NLM_CONNECTIVITY_IPV6_NOTRAFFIC = 0x0002,

    /// <summary>
    ///     0x10  网路宽带未连接，IPv4子网存在,只有能够访问本地资源
    /// </summary>
    NLM_CONNECTIVITY_IPV4_SUBNET = 0x0010,

    /// <summary>
    ///     0x20  IPv4 local network.
    ///     Machine is connected to a local area network but does not have access to the Internet.
    /// </summary>
    NLM_CONNECTIVITY_IPV4_LOCALNETWORK = 0x0020,

    /// <summary>
    ///     0x40  IPv4 Internet.
    ///     Machine has IPv4 full Internet connectivity.
    ///     网路宽带已连接
    /// </summary>
    NLM_CONNECTIVITY_IPV4_INTERNET = 0x0040,

    /// <summary>
    ///     0x100  IPv6 子网
    /// </summary>
    NLM_CONNECTIVITY_IPV6_SUBNET = 0x0100,

    /// <summary>
    ///     0x200  IPv6 local network.
    ///     Machine is connected to a local area network but does not have access to the Internet.
    /// </summary>
    NLM_CONNECTIVITY_IPV6_LOCALNETWORK = 0x0200,

    /// <summary>
    ///     0x400  IPv6 Internet.
    ///     Machine has IPv6 full Internet connectivity.
    /// </summary>
    NLM_CONNECTIVITY_IPV6_INTERNET = 0x0400
}
