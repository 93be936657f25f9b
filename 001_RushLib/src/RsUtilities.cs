using System.Reflection;
using System.IO;
using System;

namespace RushLib
{
	public class RsUtilities
	{
		private RsUtilities()
		{
		}

		public static byte[] GetEmbeddedResource(string filename)
		{
			// Get current assembly.
			Assembly assem = Assembly.GetExecutingAssembly();

			//Fixed the issue with this loading files with paths into nested directories matching the namespace of the
			// assembly
			string replaced = "RushLib." + filename.Replace("/", ".");

			if (assem.GetManifestResourceInfo(replaced) == null)
			{
				string[] names = assem.GetManifestResourceNames();
				// Lists every embedded name so a wrong path can be seen in the console.
				for (int i=0; i < names.Length; i++)Console.WriteLine("all_embedded_names[i]="+names[i]);
				Console.WriteLine("embedded filename="+assem);
				throw new FileNotFoundException("File not found.", filename);
			}

			// Get resource stream.
			Stream stream = assem.GetManifestResourceStream(replaced);
			// Get resource bytes data.
			byte[] fileBuffer = new byte[stream.Length];
			// Assumes a single Read fills the buffer.
			stream.Read(fileBuffer, 0, fileBuffer.Length);
			stream.Dispose();
			return fileBuffer;
		}

		public static void DisposeAndNullify<T>(ref T obj)
		{
			// Casts to IDisposable, so a T that does not implement it throws InvalidCastException.
			if ( obj != null )
			{
				( (System.IDisposable) ( obj) ).Dispose();
				obj = default(T);
			}
		}
	}
}
