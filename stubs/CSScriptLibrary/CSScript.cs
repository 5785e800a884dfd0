// Stand-in for CS-Script (CSScriptLibrary): evaluates the C# expressions the macros hold, compiled with CodeDom's C# compiler.
using System;
using System.CodeDom.Compiler;
using System.Text;
using Microsoft.CSharp;

namespace CSScriptLibrary
{
    public static class CSScript
    {
        public static readonly IEvaluator Evaluator = new CodeDomEvaluator();
    }

    public interface IEvaluator
    {
        object Evaluate(string scriptText);
    }

    /// <summary>
    /// Compiles the expression (a trailing ';' is allowed) into a method returning it, runs the
    /// method and returns its value. A script that does not compile throws with the compiler's
    /// messages.
    /// </summary>
    public class CodeDomEvaluator : IEvaluator
    {
        public object Evaluate(string scriptText)
        {
            string expression = scriptText.Trim().TrimEnd(';', ' ', '\t', '\r', '\n');
            string code =
                "using System;\nusing System.Linq;\n" +
                "public static class ScriptExpression\n{\n" +
                "    public static object Run()\n    {\n        return " + expression + "\n;\n    }\n}\n";

            CompilerParameters parameters = new CompilerParameters { GenerateInMemory = true, GenerateExecutable = false };
            parameters.ReferencedAssemblies.Add("System.dll");
            parameters.ReferencedAssemblies.Add("System.Core.dll");

            using (CSharpCodeProvider provider = new CSharpCodeProvider())
            {
                CompilerResults results = provider.CompileAssemblyFromSource(parameters, code);
                if (results.Errors.HasErrors)
                {
                    StringBuilder message = new StringBuilder();
                    foreach (CompilerError error in results.Errors)
                    {
                        if (!error.IsWarning)
                        {
                            message.AppendLine(error.ErrorText);
                        }
                    }
                    throw new CompilerException(message.ToString());
                }
                return results.CompiledAssembly.GetType("ScriptExpression").GetMethod("Run").Invoke(null, null);
            }
        }
    }

    public class CompilerException : ApplicationException
    {
        public CompilerException(string message) : base(message)
        {
        }
    }
}
