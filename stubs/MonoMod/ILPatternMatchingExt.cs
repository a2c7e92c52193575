// Stand-in for MonoMod.Cil's instruction matchers, and the lookup from Cecil references to the loaded members.
using System;
using System.Linq;
using System.Reflection;
using Mono.Cecil;
using Mono.Cecil.Cil;

namespace MonoMod.Cil
{
    public static class ILPatternMatchingExt
    {
        public static bool MatchLdarg(this Instruction instr, int index) => instr.OpCode.Code switch
        {
            Code.Ldarg_0 => index == 0,
            Code.Ldarg_1 => index == 1,
            Code.Ldarg_2 => index == 2,
            Code.Ldarg_3 => index == 3,
            Code.Ldarg_S or Code.Ldarg => ((ParameterDefinition)instr.Operand).Sequence == index,
            _ => false,
        };

        public static bool MatchLdfld<T>(this Instruction instr, string name) => instr.OpCode.Code == Code.Ldfld && IsField<T>(instr, name);

        public static bool MatchLdflda<T>(this Instruction instr, string name) => instr.OpCode.Code == Code.Ldflda && IsField<T>(instr, name);

        public static bool MatchStfld<T>(this Instruction instr, string name) => instr.OpCode.Code == Code.Stfld && IsField<T>(instr, name);

        public static bool MatchLdsfld<T>(this Instruction instr, string name) => instr.OpCode.Code == Code.Ldsfld && IsField<T>(instr, name);

        public static bool MatchCall(this Instruction instr, out MethodReference method)
        {
            method = instr.OpCode.Code == Code.Call ? instr.Operand as MethodReference : null;
            return method != null;
        }

        public static bool MatchCallOrCallvirt(this Instruction instr, out MethodReference method)
        {
            method = instr.OpCode.Code is Code.Call or Code.Callvirt ? instr.Operand as MethodReference : null;
            return method != null;
        }

        public static bool MatchCall<T>(this Instruction instr, string name) => instr.MatchCall(out var method) && IsMethod<T>(method, name);

        public static bool MatchCallOrCallvirt<T>(this Instruction instr, string name) => instr.MatchCallOrCallvirt(out var method) && IsMethod<T>(method, name);

        public static bool MatchCall(this Instruction instr, MethodBase method) =>
            instr.MatchCall(out var called) && Resolver.Method(called) is var found
            && found.DeclaringType == method.DeclaringType && found.MetadataToken == method.MetadataToken && found.Module == method.Module;

        public static bool MatchBrtrue(this Instruction instr, out ILLabel label) => MatchBranch(instr, Code.Brtrue, Code.Brtrue_S, out label);

        public static bool MatchBrfalse(this Instruction instr, out ILLabel label) => MatchBranch(instr, Code.Brfalse, Code.Brfalse_S, out label);

        private static bool MatchBranch(Instruction instr, Code code, Code shortCode, out ILLabel label)
        {
            label = instr.OpCode.Code == code || instr.OpCode.Code == shortCode ? instr.Operand as ILLabel : null;
            return label != null;
        }

        private static bool IsField<T>(Instruction instr, string name) =>
            instr.Operand is FieldReference field && field.Name == name && Resolver.Type(field.DeclaringType) == typeof(T);

        private static bool IsMethod<T>(MethodReference method, string name) => method.Name == name && Resolver.Type(method.DeclaringType) == typeof(T);
    }

    /// <summary>Finds the loaded type, field or method that a Cecil reference names.</summary>
    internal static class Resolver
    {
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

        public static Type Type(TypeReference type) => type switch
        {
            GenericInstanceType generic => Type(generic.ElementType).MakeGenericType(generic.GenericArguments.Select(Type).ToArray()),
            ArrayType array => array.IsVector ? Type(array.ElementType).MakeArrayType() : Type(array.ElementType).MakeArrayType(array.Rank),
            ByReferenceType byRef => Type(byRef.ElementType).MakeByRefType(),
            _ when type.IsNested => Type(type.DeclaringType).GetNestedType(type.Name, All),
            _ => Assembly(type.Scope).GetType(type.FullName, true),
        };

        public static FieldInfo Field(FieldReference field) => Type(field.DeclaringType).GetField(field.Name, All);

        /// <summary>
        /// Matches name and parameters on the generic definition (whose parameter types are still open), then takes
        /// the same metadata token on the constructed type.
        /// </summary>
        public static MethodBase Method(MethodReference method)
        {
            var type = Type(method.DeclaringType);
            var definition = type.IsGenericType ? type.GetGenericTypeDefinition() : type;
            var element = method is GenericInstanceMethod instance ? instance.ElementMethod : method;
            var found = definition.GetMembers(All).OfType<MethodBase>().Single(m => m.Name == method.Name && SameParameters(m, element));
            if (definition != type)
                found = type.GetMembers(All).OfType<MethodBase>().Single(m => m.MetadataToken == found.MetadataToken);
            return method is GenericInstanceMethod generic ? ((MethodInfo)found).MakeGenericMethod(generic.GenericArguments.Select(Type).ToArray()) : found;
        }

        private static bool SameParameters(MethodBase candidate, MethodReference method)
        {
            var parameters = candidate.GetParameters();
            return parameters.Length == method.Parameters.Count
                && (candidate.IsGenericMethodDefinition ? candidate.GetGenericArguments().Length : 0) == method.GenericParameters.Count
                && parameters.Zip(method.Parameters, (p, q) => q.ParameterType.ContainsGenericParameter || p.ParameterType.Name == q.ParameterType.Name).All(same => same);
        }

        private static Assembly Assembly(IMetadataScope scope)
        {
            var name = scope is ModuleDefinition module ? module.Assembly.Name.Name : scope.Name;
            return AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name)
                ?? System.Reflection.Assembly.Load(((AssemblyNameReference)scope).FullName);
        }
    }
}
