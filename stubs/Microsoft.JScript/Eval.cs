// Stand-in for the .NET Framework's Microsoft.JScript (absent from Mono and not on NuGet): only the
// members this code base calls. Evaluation is handed to the Jint JavaScript interpreter.
using System.Collections.Generic;
using System.Linq;
using Jint.Native;
using Jint.Parser;
using Jint.Parser.Ast;
using Microsoft.JScript.Vsa;

namespace Microsoft.JScript
{
    /// <summary>
    /// Evaluates script text.
    /// </summary>
    public class Eval
    {
        /// <summary>
        /// Runs the source in the engine and gives its value: when the last statement is a
        /// <c>var</c> statement, the value it assigned, otherwise the completion value. Arrays come
        /// back as ArrayObject, other objects as JSObject, numbers as double; null and undefined
        /// as null.
        /// </summary>
        public static object JScriptEvaluate(object source, VsaEngine engine)
        {
            Program program = new JavaScriptParser().Parse((string)source);
            engine.m_Engine.Execute(program);
            VariableDeclaration lastVar = program.Body.LastOrDefault() as VariableDeclaration;
            JsValue value = lastVar != null
                ? engine.m_Engine.GetValue(lastVar.Declarations.Last().Id.Name)
                : engine.m_Engine.GetCompletionValue();
            return Wrap(value.ToObject());
        }

        internal static object Wrap(object value)
        {
            object[] array = value as object[];
            if (array != null)
            {
                return new ArrayObject(array);
            }
            IDictionary<string, object> properties = value as IDictionary<string, object>;
            if (properties != null)
            {
                return new JSObject(properties);
            }
            return value;
        }
    }
}
