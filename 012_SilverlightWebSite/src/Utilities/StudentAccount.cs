using System;
using System.IO;

namespace RalvaNo.WebApp.Utilities
{
	/// <summary>
	/// Signs students in against App_Data/students.txt, one student a line: id,user name,password,type.
	/// </summary>
	public static class StudentAccount
	{
		/// <summary>
		/// Returns the id of the student with that user name, password and type, or null when there is none.
		/// </summary>
		public static string SignIn(string dataFile, string userName, string password, string studentType)
		{
			foreach (string line in File.ReadAllLines(dataFile))
			{
				string[] fields = line.Split(',');
				if (fields.Length == 4 && fields[1] == userName && fields[2] == password && fields[3] == studentType)
				{
					return fields[0];
				}
			}
			return null;
		}
	}
}
