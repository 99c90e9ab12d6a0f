// Stand-in for Prism (Prism.Core): only the members this program calls.
namespace Prism.Ioc
{
    /// <summary>The application's container, set once at start-up (PrismApplication does it).</summary>
    public static class ContainerLocator
    {
        private static Lazy<IContainerExtension> _lazyContainer;
        private static IContainerExtension _current;

        public static IContainerProvider Container => Current;

        public static IContainerExtension Current
        {
            get
            {
                if (_current != null) return _current;
                _current = _lazyContainer?.Value;
                return _current;
            }
        }

        public static void SetContainerExtension(Func<IContainerExtension> factory)
        {
            _current = null;
            _lazyContainer = new Lazy<IContainerExtension>(factory);
        }
    }
}
