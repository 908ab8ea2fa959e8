// Stand-in for Zenject's DiContainer and its binder (Zenject); not Zenject's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zenject
{
    /// <summary>
    /// Every binding is a single: made (or found) on first resolve, then injected.
    /// </summary>
    public class DiContainer
    {
        internal class Binding
        {
            public Type[] Contracts;
            public Func<object> Create;
            public object Instance;
        }

        private readonly Transform root;
        private readonly List<Binding> bindings = new List<Binding>();

        public DiContainer(Transform root)
        {
            this.root = root;
        }

        /// <summary>
        /// Every binding here keeps the first instance it makes, so a plain Bind acts like
        /// AsSingle; Zenject's Bind with no scope makes a new instance on each resolve.
        /// </summary>
        public ConcreteBinder<T> Bind<T>() => Add<T>(typeof(T));

        public ConcreteBinder<T> BindInterfacesAndSelfTo<T>() => Add<T>(typeof(T).GetInterfaces().Append(typeof(T)).ToArray());

        private ConcreteBinder<T> Add<T>(params Type[] contracts)
        {
            var binding = new Binding { Contracts = contracts };
            bindings.Add(binding);
            return new ConcreteBinder<T>(this, binding);
        }

        public T Resolve<T>() => (T)Resolve(typeof(T));

        public object Resolve(Type contract)
        {
            // The first matching binding wins here, while Zenject throws when more than one
            // binding matches a single resolve.
            var binding = bindings.FirstOrDefault(b => b.Contracts.Contains(contract));
            if (binding != null)
            {
                return Get(binding);
            }
            throw new InvalidOperationException("Unable to resolve " + contract.Name);
        }

        public List<T> ResolveAll<T>() => bindings.Where(b => b.Contracts.Contains(typeof(T))).Select(b => (T)Get(b)).ToList();

        private object Get(Binding binding)
        {
            if (binding.Instance == null)
            {
                binding.Instance = binding.Create() ?? throw new InvalidOperationException("Nothing found for " + binding.Contracts.Last().Name);
                Inject(binding.Instance);
            }
            return binding.Instance;
        }

        /// <summary>Fills the [Inject] fields of the object and of its base classes.</summary>
        public void Inject(object target)
        {
            // Only [Inject] fields are filled here; Zenject also injects through constructors,
            // properties and methods.
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsDefined(typeof(InjectAttribute), false))
                    {
                        field.SetValue(target, Resolve(field.FieldType));
                    }
                }
            }
        }

        internal Component NewComponent(Type type)
        {
            var go = new GameObject(type.Name);
            go.transform.SetParent(root);
            return go.AddComponent(type);
        }
    }

    public class ConcreteBinder<T>
    {
        private readonly DiContainer container;
        private readonly DiContainer.Binding binding;

        internal ConcreteBinder(DiContainer container, DiContainer.Binding binding)
        {
            this.container = container;
            this.binding = binding;
            binding.Create = () => Activator.CreateInstance(typeof(T));
        }

        /// <summary>The first component of that type in any loaded object, inactive ones too.</summary>
        public ConcreteBinder<T> FromComponentInHierarchy()
        {
            binding.Create = () => GameObject.all.SelectMany(go => go.components).FirstOrDefault(c => c is T);
            return this;
        }

        public ConcreteBinder<T> FromNewComponentOnNewGameObject()
        {
            binding.Create = () => container.NewComponent(typeof(T));
            return this;
        }

        /// <summary>Every binding of this container is a single already.</summary>
        public void AsSingle()
        {
        }
    }
}
