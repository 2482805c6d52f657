// Replacement for the Unity 1.x API (Microsoft.Practices.Unity and its configuration section):
// the members this project calls, with the container work handed on to the Unity 5 package.
using System;
using System.Configuration;
using Unity;

namespace Microsoft.Practices.Unity
{
    public class UnityContainer : global::Unity.UnityContainer
    {
        /// <summary>
        /// Returns nothing in this stub, unlike Unity 1.x, where RegisterInstance returns the
        /// container for chaining.
        /// </summary>
        public void RegisterInstance<T>(T instance)
        {
            UnityContainerExtensions.RegisterInstance<T>(this, instance);
        }

        public T Resolve<T>()
        {
            return UnityContainerExtensions.Resolve<T>(this);
        }
    }
}

namespace Microsoft.Practices.Unity.Configuration
{
    // The "unity" section: <containers><container name="…"><types><type type="…" mapTo="…"/>
    // </types></container></containers>, types by assembly-qualified name.
    public class UnityConfigurationSection : ConfigurationSection
    {
        [ConfigurationProperty("containers")]
        [ConfigurationCollection(typeof(ContainerElement), AddItemName = "container")]
        public ContainerElementCollection Containers
        {
            get { return (ContainerElementCollection)this["containers"]; }
        }
    }

    public class ContainerElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Throws for a name that the configuration does not define.
        /// </summary>
        public new ContainerElement this[string name]
        {
            get
            {
                return (ContainerElement)BaseGet(name)
                    ?? throw new ConfigurationErrorsException("No Unity container named '" + name + "' is configured.");
            }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new ContainerElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((ContainerElement)element).Name;
        }
    }

    public class ContainerElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsKey = true, IsRequired = true)]
        public string Name
        {
            get { return (string)this["name"]; }
        }

        [ConfigurationProperty("types")]
        [ConfigurationCollection(typeof(TypeElement), AddItemName = "type")]
        public TypeElementCollection Types
        {
            get { return (TypeElementCollection)this["types"]; }
        }

        /// <summary>
        /// Registers each of this container's type mappings on the container given.
        /// </summary>
        public void Configure(IUnityContainer container)
        {
            // This stub registers only type-to-type mappings. Unity 1.x's type element also takes
            // a registration name and a lifetime.
            foreach (TypeElement type in Types)
            {
                container.RegisterType(Type.GetType(type.Type, true), Type.GetType(type.MapTo, true));
            }
        }
    }

    public class TypeElementCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new TypeElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((TypeElement)element).Type;
        }
    }

    public class TypeElement : ConfigurationElement
    {
        [ConfigurationProperty("type", IsKey = true, IsRequired = true)]
        public string Type
        {
            get { return (string)this["type"]; }
        }

        [ConfigurationProperty("mapTo", IsRequired = true)]
        public string MapTo
        {
            get { return (string)this["mapTo"]; }
        }
    }
}
