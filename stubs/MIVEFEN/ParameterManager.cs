// Stand-in for the studio library's plugin parameters: answers from parameters.txt (key=value lines) in the data folder, else "".
using System.IO;
using UnityEngine;

namespace MIVEFEN.ProjectPluginParameters
{
	public class ParameterManager
	{
		public static ParameterManager Instance { get; } = new ParameterManager();

		public string Get(string key)
		{
			string path = Path.Combine(Application.persistentDataPath, "parameters.txt");
			if (File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path))
				{
					int eq = line.IndexOf('=');
					if (eq > 0 && line.Substring(0, eq).Trim() == key)
					{
						return line.Substring(eq + 1).Trim();
					}
				}
			}
			return "";
		}
	}
}
