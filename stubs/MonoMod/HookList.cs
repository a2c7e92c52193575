// Stand-in for MonoMod's runtime detours behind the HookGen On/IL events: one game method's hooks, run as a chain.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Mono.Cecil;
using MonoMod.Cil;

namespace MonoMod.RuntimeDetour
{
    /// <summary>
    /// The hooks of one game method. Calling <see cref="Invoke"/> runs them as a chain: the last hook added
    /// outermost, each hook's orig calling the next, the innermost the method's body, as its IL hooks rewrote it.
    /// </summary>
    public sealed class HookList<TOrig> where TOrig : Delegate
    {
        private readonly MethodInfo body;
        private readonly List<Delegate> hooks = new();
        private readonly List<ILContext.Manipulator> manipulators = new();
        private Delegate rewritten;
        private TOrig chain;

        /// <param name="bodyName">The private method holding the game method's own body.</param>
        public HookList(Type type, string bodyName)
        {
            body = type.GetMethod(bodyName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
        }

        public TOrig Invoke => chain ??= (TOrig)hooks.Aggregate(rewritten ?? Delegate.CreateDelegate(typeof(TOrig), body), Wrap);

        public void Add(Delegate hook)
        {
            hooks.Add(hook);
            chain = null;
        }

        public void Remove(Delegate hook)
        {
            hooks.Remove(hook);
            chain = null;
        }

        public void Add(ILContext.Manipulator manipulator)
        {
            manipulators.Add(manipulator);
            Rewrite();
        }

        public void Remove(ILContext.Manipulator manipulator)
        {
            manipulators.Remove(manipulator);
            Rewrite();
        }

        /// <summary>Reads the body afresh, lets every IL hook edit it, and compiles the result.</summary>
        private void Rewrite()
        {
            var module = ModuleDefinition.ReadModule(body.Module.FullyQualifiedName);
            var type = module.GetType(body.DeclaringType.FullName.Replace('+', '/'));
            var il = new ILContext(type.Methods.Single(m => m.Name == body.Name));
            manipulators.ForEach(m => m(il));
            rewritten = manipulators.Count == 0 ? null : il.Compile(body, typeof(TOrig));
            chain = null;
        }

        private static Delegate Wrap(Delegate next, Delegate hook)
        {
            var args = typeof(TOrig).GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            var call = Expression.Invoke(Expression.Constant(hook), args.Prepend<Expression>(Expression.Constant(next, typeof(TOrig))));
            return Expression.Lambda<TOrig>(call, args).Compile();
        }
    }
}
