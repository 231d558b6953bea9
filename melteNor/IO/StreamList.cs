using System;
using System.Collections.Generic;
using System.IO;

namespace melteNor.IO
{
	/// <summary>
	/// Список потоков
	/// </summary>
	public class StreamList : List<NamedStream>
	{
		// ID первой строки
		static string IDSTREAMS = "STREAMS";

		/// <summary>
		/// конструктор по умолчанию
		/// </summary>
		public StreamList() { }

		/// <summary>
		/// конструктор, загружающий данные из файла
		/// </summary>
		/// <param name="filename">путь к файлу</param>
		public StreamList(string filename) { Load(filename); }

		/// <summary>
		/// конструктор, загружающий данные из входного потока
		/// </summary>
		/// <param name="istream">входной поток</param>
		public StreamList(Stream istream) { Load(istream); }

		/// <summary>
		/// создание объекта stream, который вообще заполнял бы его имя.
		/// </summary>
		public NamedStream CreateStream(string name)
		{
			var stm = new NamedStream();
			stm.Name = name;
			Add(stm);
			return stm;
		}

		/// <summary>
		/// создание потока
		/// </summary>
		/// <returns>возвращается созданный поток</returns>
		public NamedStream CreateStream(Stream stm)
		{
			var nstm = new NamedStream();
			nstm.ReadFrom(stm, true);
			Add(nstm);
			return nstm;
		}

        /// <summary>
        /// checks if a such stream exists
        /// </summary>
        /// <param name="name">name of the stream to check</param>
        /// <returns>true if exists, false otherwise</returns>
		public bool Contains(string name)
		{
			foreach (var stm in this)
				if (stm.Name == name)
					return true;
			return false;
		}

		/// <summary>
		/// Возвращает XML документ
		/// </summary>
		/// <param name="name">имя потока</param>
		/// <returns>XML документ</returns>
		public SimpleXml GetXmlStream(string name)
		{
			return SimpleXml.Load(GetStream(name));
		}

		/// <summary>
		/// возвращает поток по заданному имени
		/// </summary>
		/// <param name="name">имя потока</param>
		/// <returns>поток</returns>
		public NamedStream GetStream(string name)
		{
			foreach (var stm in this)
				if (stm.Name == name)
					return stm;
			return null;
		}

		public NamedStream this[string name] { get { return GetStream(name); } }

		/// <summary>
		/// сохраняет все потоки в виде файлов в папке. 
		/// Это упрощает отладку
		/// </summary>
		public void SaveUnPacked(string path)
		{
			foreach (var stm in this)
			{
				var subdirs = GetSubDirs(stm.Name);
				CreateSubDirs(path, subdirs);
				stm.Save(path + Path.DirectorySeparatorChar + stm.Name);
			}
		}

		/// <summary>
		/// загружает поток из файла
		/// </summary>
		/// <param name="filename">путь к файлу</param>
		public void Load(string filename)
		{
			using (FileStream fs = new FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read))
			{
				Load(fs);
				fs.Close();
			}
		}

		/// <summary>
		/// загружает поток
		/// </summary>
		public void Load(Stream stm)
		{
			var rdr = new ComplexStreamReader(stm);
			if (rdr.ReadLine() != IDSTREAMS)
				throw new Exception("Loading error. 'STREAMS' ID is invalid");
			while (stm.Position < stm.Length)
				CreateStream(stm);
		}

		/// <summary>
		/// Записывает список потоков в файл
		/// </summary>
		/// <param name="filename">Полный путь к файлу</param>
		public void Save(string filename)
		{
			using (FileStream fs = new FileStream(filename, System.IO.FileMode.Create))
			{
				Save(fs);
				fs.Close();
			}
		}

		/// <summary>
		/// Сохраняет список потоков в выходном потоке
		/// </summary>
		/// <param name="stm">выходной поток</param>
		public void Save(Stream stm)
		{
			var wrt = new StreamWriter(stm);
			wrt.WriteLine(IDSTREAMS);
			wrt.Flush();

			foreach (NamedStream stream in this)
				stream.WriteTo(wrt.BaseStream, true);
		}

		#region Вспомогательные функции для распечатки в файлы

		private string[] GetSubDirs(string name)
		{
			var seps = new char[] { System.IO.Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
			string[] parts = name.Split(seps);
			string[] subdirs = new string[parts.Length - 1];
			for (int i = 0; i < subdirs.Length; i++)
				subdirs[i] = parts[i];
			return subdirs;
		}

		private void CreateSubDirs(string path, string[] subdirs)
		{
			var curdir = path;
			foreach (var subdir in subdirs)
			{
				curdir += System.IO.Path.DirectorySeparatorChar + subdir;
				if (!System.IO.Directory.Exists(curdir)) System.IO.Directory.CreateDirectory(curdir);
			}
		}
		#endregion

	}

	/// <summary>
	/// Объекты, имеющие имя
	/// </summary>
	public class NamedStream : MemoryStream
	{
		// ID первой строки
		static string IDSTREAM = "STREAM";

		/// <summary>
		/// Имя потока
		/// </summary>
		public string Name;

        /// <summary>
        /// Saves stream to the file
        /// </summary>
        /// <param name="filename">path to the filename</param>
		public void Save(string filename)
		{
			using (FileStream fs = new FileStream(filename, System.IO.FileMode.Create))
			{
				this.WriteTo(fs, false);
				fs.Close();
			}
		}

        /// <summary>
        /// Reads the stream fromthe another one
        /// </summary>
        /// <param name="stm">the stream to read from</param>
        /// <param name="alldata">if true, read all data in it. Else, reads from the current position</param>
		public void ReadFrom(Stream stm, bool alldata)
		{
			if (alldata)
			{
				var rdr = new ComplexStreamReader(stm);
				var sig = rdr.ReadLine();
				if (sig != IDSTREAM)
					throw new Exception("Stream ID='" + sig + "' invalid");
				this.Name = rdr.ReadLine();
				int len = rdr.ReadIntAsString();
				if (len < 0 || len > stm.Length - stm.Position)
					throw new Exception("Stream '" + this.Name + "' length=" + len + " invalid");
				this.SetLength(len);
				stm.Read(this.GetBuffer(), 0, (int)this.Length);
				int blanklen = rdr.ReadIntAsString();
				if (blanklen > 0)
					stm.Seek(blanklen, SeekOrigin.Current);
			}
			else
			{
				this.SetLength(stm.Length - stm.Position);
				stm.Read(this.GetBuffer(), 0, (int)this.Length);
			}
			this.Position = 0;
		}

        /// <summary>
        /// Writes the stream to another one
        /// </summary>
        /// <param name="stm">the stream to write to</param>
        /// <param name="alldata">if true, writes all data. Else, writes from the current position to the end</param>
		public void WriteTo(Stream stm, bool alldata)
		{
			if (alldata)
			{
				var wrt = new StreamWriter(stm);
				wrt.WriteLine(IDSTREAM);
				wrt.WriteLine(this.Name);
				var len = (int)this.Length;
				wrt.WriteLine(len);
				wrt.Flush();
				this.WriteTo(stm);

				int blanklen = 0;
				wrt.WriteLine(blanklen);
				wrt.Flush();
			}
			else
				this.WriteTo(stm);
		}
	}
}
