using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.CodeAnalysis.CSharp.Scripting;
using Microsoft.CodeAnalysis.Scripting;

namespace SOLVATOR
{
	/// <summary>
	/// Runs the game's scripts: the C# files in Resources/Scripts, compiled together once. A
	/// scene's entry script is an object of a script class, made when the scene is entered; code
	/// queued for the next scene runs right after it.
	/// </summary>
	public class CSLightMng : MonoSingleton<CSLightMng>
	{
		private static ScriptState<object> s_scripts;

		private static readonly Dictionary<string, Type> s_classes = new Dictionary<string, Type>();

		private object m_curEntry;

		private readonly List<string> m_prevScripts = new List<string>();

		private static ScriptState<object> Scripts
		{
			get
			{
				if (s_scripts == null)
				{
					string folder = Path.Combine(AppContext.BaseDirectory, "Resources", "Scripts");
					string code = string.Join("\n", Directory.GetFiles(folder, "*.cs").OrderBy(f => f).Select(File.ReadAllText));
					ScriptOptions options = ScriptOptions.Default
						.WithReferences(typeof(Main).Assembly, typeof(UnityEngine.Object).Assembly, typeof(UIWidget).Assembly)
						.WithImports("System", "System.Collections.Generic", "UnityEngine", "SOLVATOR");
					s_scripts = CSharpScript.RunAsync(code, options).Result;
				}
				return s_scripts;
			}
		}

		private static object run(string code)
		{
			return Scripts.ContinueWithAsync<object>(code).Result.ReturnValue;
		}

		/// <summary>
		/// Calls a static function of a script class.
		/// </summary>
		public object callScriptStaticFun(string className, string funName, params object[] args)
		{
			Type type;
			if (!s_classes.TryGetValue(className, out type))
			{
				type = (Type)run("typeof(" + className + ")");
				s_classes[className] = type;
			}
			return type.GetMethod(funName).Invoke(null, args);
		}

		/// <summary>
		/// Calls a method of the entered scene's entry script, with no arguments.
		/// </summary>
		public object callCurEntryMemberFun(string funName)
		{
			return m_curEntry.GetType().GetMethod(funName).Invoke(m_curEntry, null);
		}

		/// <summary>
		/// Queues code to run when the next scene is entered.
		/// </summary>
		public void addNextEntryPrevScript(string code)
		{
			m_prevScripts.Add(code);
		}

		public void clearPrevScript()
		{
			m_prevScripts.Clear();
		}

		/// <summary>
		/// Makes the scene's entry script, then runs the code queued for this scene.
		/// </summary>
		public void enterScene(string entryScript)
		{
			m_curEntry = run("new " + entryScript + "()");
			foreach (string code in m_prevScripts)
			{
				run(code);
			}
			m_prevScripts.Clear();
		}
	}
}
