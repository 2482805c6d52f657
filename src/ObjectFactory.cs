/*
 * Resolves objects through a Unity container built from a named container definition in the
 * "unity" configuration section. The container is built lazily from the "ObjectFactory" definition
 * on the first Create, and Reconfigure swaps in a container built from another definition. The
 * factory registers itself in each container, so resolved types can receive it as IObjectFactory.
 */
using System.Linq;

using Microsoft.Practices.Unity;
using System.Configuration;
using Microsoft.Practices.Unity.Configuration;

namespace Dordaren.TddWithRepository.Business
{
    public class ObjectFactory : IObjectFactory
    {
        #region /// IoC Container Initialization ///

        private UnityContainer m_container = null;
        private UnityContainer Container
        {
            get
            {
                if (m_container == null)
                {
                    InitializeContainer("ObjectFactory");
                }

                return m_container;
            }
            set { m_container = value; }
        }

        /// <summary>
        /// The new container is fully configured before it replaces m_container. An exception while
        /// loading the section or definition therefore leaves the current container in use.
        /// </summary>
        private void InitializeContainer(string containerConfigName)
        {
            // create new unity container
            UnityContainer theNewContainer = new UnityContainer();

            theNewContainer.RegisterInstance<IObjectFactory>(this);

            // grab configuration object for IoC configuration
            UnityConfigurationSection section =
                  (UnityConfigurationSection)ConfigurationManager.GetSection("unity");

            // load the appropriate container definition from configuration file
            section.Containers[containerConfigName].Configure(theNewContainer);

            // replace container
            m_container = theNewContainer;
        }
        #endregion

        #region /// IObjectFactory Implementation ///

        public T Create<T>()
        {
            return Container.Resolve<T>();
        }

        public void Reconfigure(string configurationName)
        {
            InitializeContainer(configurationName);
        }
        #endregion
    }
}
