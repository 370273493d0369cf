/*
 * Checks the container's lifetime rules through its resolver interface. Each fact creates a fresh
 * resolver from the factory and registers instances, types or implementation-to-interface
 * mappings. It then compares by reference what Resolve, Resolve(Type, null) and ResolveAll hand
 * back. The nested types are fixtures: Service implements both interfaces and records its
 * disposal, and Consumer offers constructors for the container to choose among.
 */
using System;
using System.Linq;
using Monitor.Container;
using Xunit;

namespace Embedded.Tests
{
    /// <summary>
    /// The monitor back end's container (Monitor.Container) with the rules IocInject and the
    /// services rely on: one instance a type, mappings given (implementation, interface), classes
    /// nobody registered built on request once.
    /// </summary>
    public class ContainerTests
    {
        public interface IReader { }
        public interface IGetter { }

        public class Service : IReader, IGetter, IDisposable
        {
            public bool Disposed;

            /// <summary>
            /// Setting Disposed lets a fact see afterwards whether the container disposed an
            /// instance it held.
            /// </summary>
            public void Dispose()
            {
                Disposed = true;
            }
        }

        /// <summary>Built by the container: the constructor whose parameters it can resolve.</summary>
        public class Consumer
        {
            public readonly IReader Reader;

            public Consumer()
            {
            }

            public Consumer(IReader reader)
            {
                Reader = reader;
            }

            /// <summary>
            /// This constructor throws if it is chosen, so a passing fact shows the container
            /// skipped it because IFormatProvider was never registered.
            /// </summary>
            public Consumer(IReader reader, IFormatProvider unregistered)
            {
                throw new InvalidOperationException("an interface nobody registered was resolved");
            }
        }

        [Fact]
        public void AnInstanceOrATypeRegisteredIsTheOneEveryResolveGives()
        {
            using (IDependencyResolver resolver = new DependencyResolverFactory().CreateInstance())
            {
                var given = new Service();
                resolver.Register<IReader>(given);
                resolver.Register<Service>();

                Assert.Same(given, resolver.Resolve<IReader>());
                Assert.Same(given, resolver.Resolve(typeof(IReader), null));
                // Registering the Service type yields an instance separate from the one given for
                // IReader, even though that instance is a Service. The next line shows the type's
                // instance is then reused.
                Assert.NotSame(given, resolver.Resolve<Service>());
                Assert.Same(resolver.Resolve<Service>(), resolver.Resolve<Service>());
                // ResolveAll yields only the given instance, so the Service type registration does
                // not count as an IReader.
                Assert.Equal(new object[] { given }, resolver.ResolveAll(typeof(IReader)).ToArray());
            }
        }

        [Fact]
        public void InterfacesMappedToOneImplementationShareItsOneInstance()
        {
            using (IDependencyResolver resolver = new DependencyResolverFactory().CreateInstance())
            {
                resolver.Register<Service>();
                // The argument order is implementation first, interface second.
                resolver.Register(typeof(Service), typeof(IReader));
                resolver.Register(typeof(Service), typeof(IGetter));

                var service = resolver.Resolve<Service>();
                Assert.Same(service, resolver.Resolve<IReader>());
                Assert.Same(service, resolver.Resolve<IGetter>());
            }
        }

        [Fact]
        public void AClassNobodyRegisteredIsBuiltOnceFromWhatTheContainerHas()
        {
            using (IDependencyResolver resolver = new DependencyResolverFactory().CreateInstance())
            {
                var reader = new Service();
                resolver.Register<IReader>(reader);

                var consumer = resolver.Resolve<Consumer>();
                Assert.Same(reader, consumer.Reader);
                // The unregistered Consumer is kept after its first build, so resolving it by Type
                // returns the same object.
                Assert.Same(consumer, resolver.Resolve(typeof(Consumer), null));
                // an implementation mapped but never registered itself is built once as well
                resolver.Register(typeof(Service), typeof(IGetter));
                Assert.Same(resolver.Resolve<IGetter>(), resolver.Resolve<IGetter>());
                // An interface that nothing registered or mapped cannot be built, so resolving it
                // throws.
                Assert.ThrowsAny<Exception>(() => resolver.Resolve<IFormatProvider>());
            }
        }

        [Fact]
        public void DisposingTheContainerDisposesWhatItHolds()
        {
            var given = new Service();
            IDependencyResolver resolver = new DependencyResolverFactory().CreateInstance();
            resolver.Register<IReader>(given);
            var built = resolver.Resolve<Service>();

            // Dispose is called directly rather than through using so the flags can be checked
            // afterwards. Both the given instance and the one the container built are expected to
            // be disposed.
            resolver.Dispose();

            Assert.True(given.Disposed);
            Assert.True(built.Disposed);
        }
    }
}
