// Stand-in for MonoMod.Cil: a method body read with Mono.Cecil, edited through a cursor, compiled with Reflection.Emit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Mono.Collections.Generic;

namespace MonoMod.Cil
{
    public class ILContext
    {
        public delegate void Manipulator(ILContext il);

        /// <summary>The delegates that emitted code calls, by the index it loads.</summary>
        internal static readonly List<Delegate> Delegates = new();

        private static readonly Dictionary<string, System.Reflection.Emit.OpCode> opCodes = typeof(System.Reflection.Emit.OpCodes)
            .GetFields().Select(f => (System.Reflection.Emit.OpCode)f.GetValue(null)).ToDictionary(o => o.Name);

        /// <summary>Every branch target becomes that branch's own label, so moving the label moves the branch.</summary>
        public ILContext(MethodDefinition method)
        {
            Method = method;
            foreach (var instr in Instrs)
            {
                if (instr.Operand is Instruction target)
                    instr.Operand = new ILLabel(target);
                else if (instr.Operand is Instruction[] targets)
                    instr.Operand = targets.Select(t => new ILLabel(t)).ToArray();
            }
        }

        public MethodDefinition Method { get; }

        public Collection<Instruction> Instrs => Method.Body.Instructions;

        public ILLabel DefineLabel() => new(null);

        /// <summary>Compiles the edited body into a method with the original's signature, self first.</summary>
        internal Delegate Compile(MethodInfo original, Type delegateType)
        {
            var args = original.GetParameters().Select(p => p.ParameterType);
            if (!original.IsStatic)
                args = args.Prepend(original.DeclaringType);
            var method = new DynamicMethod(original.Name, original.ReturnType, args.ToArray(), original.DeclaringType, true);
            var il = method.GetILGenerator();
            var locals = Method.Body.Variables.Select(v => il.DeclareLocal(Resolver.Type(v.VariableType))).ToArray();
            var labels = Instrs.ToDictionary(i => i, _ => il.DefineLabel());
            foreach (var instr in Instrs)
            {
                il.MarkLabel(labels[instr]);
                var name = instr.OpCode.Name;
                // Short branches may no longer reach their targets once code is inserted: emit the long forms.
                var op = opCodes[name.EndsWith(".s") && instr.OpCode.Code != Code.Ldc_I4_S ? name.Substring(0, name.Length - 2) : name];
                switch (instr.Operand)
                {
                    case null: il.Emit(op); break;
                    case ILLabel label: il.Emit(op, labels[label.Target]); break;
                    case ILLabel[] targets: il.Emit(op, targets.Select(t => labels[t.Target]).ToArray()); break;
                    case VariableDefinition variable: il.Emit(op, locals[variable.Index]); break;
                    case ParameterDefinition parameter: il.Emit(op, (short)parameter.Sequence); break;
                    case sbyte value: il.Emit(op, value); break;
                    case int value: il.Emit(op, value); break;
                    case long value: il.Emit(op, value); break;
                    case float value: il.Emit(op, value); break;
                    case double value: il.Emit(op, value); break;
                    case string value: il.Emit(op, value); break;
                    case FieldReference field: il.Emit(op, Resolver.Field(field)); break;
                    case TypeReference type: il.Emit(op, Resolver.Type(type)); break;
                    case MethodReference callee:
                        var resolved = Resolver.Method(callee);
                        if (resolved is ConstructorInfo ctor)
                            il.Emit(op, ctor);
                        else
                            il.Emit(op, (MethodInfo)resolved);
                        break;
                    case Delegate callback: EmitInvoke(il, callback); break;
                }
            }
            return method.CreateDelegate(delegateType);
        }

        /// <summary>Calls the delegate with the values on the stack as its arguments, leaving its result.</summary>
        private static void EmitInvoke(ILGenerator il, Delegate callback)
        {
            var invoke = callback.GetType().GetMethod("Invoke");
            var temps = invoke.GetParameters().Select(p => il.DeclareLocal(p.ParameterType)).ToArray();
            for (int i = temps.Length - 1; i >= 0; i--)
                il.Emit(System.Reflection.Emit.OpCodes.Stloc, temps[i]);
            Delegates.Add(callback);
            il.Emit(System.Reflection.Emit.OpCodes.Ldsfld, typeof(ILContext).GetField(nameof(Delegates), BindingFlags.NonPublic | BindingFlags.Static));
            il.Emit(System.Reflection.Emit.OpCodes.Ldc_I4, Delegates.Count - 1);
            il.Emit(System.Reflection.Emit.OpCodes.Callvirt, typeof(List<Delegate>).GetMethod("get_Item"));
            il.Emit(System.Reflection.Emit.OpCodes.Castclass, callback.GetType());
            foreach (var temp in temps)
                il.Emit(System.Reflection.Emit.OpCodes.Ldloc, temp);
            il.Emit(System.Reflection.Emit.OpCodes.Callvirt, invoke);
        }
    }

    public class ILLabel
    {
        internal ILLabel(Instruction target)
        {
            Target = target;
        }

        public Instruction Target { get; set; }
    }

    /// <summary>
    /// This stub has no AfterLabel move type, which MonoMod offers to move incoming branches onto
    /// code emitted at the cursor.
    /// </summary>
    public enum MoveType
    {
        Before,
        After,
    }

    public class ILCursor
    {
        public ILCursor(ILContext context)
        {
            Context = context;
        }

        public ILContext Context { get; }

        public int Index { get; set; }

        public Instruction Next => Index < Context.Instrs.Count ? Context.Instrs[Index] : null;

        public bool TryGotoNext(params Func<Instruction, bool>[] predicates) => TryGotoNext(MoveType.Before, predicates);

        /// <summary>Finds the predicates matched in a row from the cursor on; Before leaves the cursor before the first, After after the last.</summary>
        public bool TryGotoNext(MoveType moveType, params Func<Instruction, bool>[] predicates)
        {
            var instrs = Context.Instrs;
            // In this stub the search starts at the cursor itself every time, whereas MonoMod
            // skips the instruction of a previous match, so a repeated Before search here finds
            // the same place again.
            for (int i = Index; i + predicates.Length <= instrs.Count; i++)
            {
                if (Enumerable.Range(0, predicates.Length).All(j => predicates[j](instrs[i + j])))
                {
                    Index = moveType == MoveType.After ? i + predicates.Length : i;
                    return true;
                }
            }
            return false;
        }

        public ILCursor Emit(Mono.Cecil.Cil.OpCode opcode) => Insert(opcode, null);

        public ILCursor Emit(Mono.Cecil.Cil.OpCode opcode, ILLabel label) => Insert(opcode, label);

        public ILCursor EmitDelegate(Delegate cb) => Insert(Mono.Cecil.Cil.OpCodes.Call, cb);

        private ILCursor Insert(Mono.Cecil.Cil.OpCode opcode, object operand)
        {
            var instr = Instruction.Create(Mono.Cecil.Cil.OpCodes.Nop);
            instr.OpCode = opcode;
            instr.Operand = operand;
            Context.Instrs.Insert(Index++, instr);
            return this;
        }
    }
}
