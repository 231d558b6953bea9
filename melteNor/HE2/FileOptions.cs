/*
 * Reads a DES-encrypted parameter file and writes string values into static fields found by
 * reflection. Records are read one by one until an empty class name, an unresolved type, or any
 * exception ends the loop. Fields set before the stop keep their new values, and a missing file
 * changes nothing.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;

namespace melteNor.HE2
{
	/// <summary>
	/// Файл со значениями параметров системы 
	/// </summary>
	public static class FileOptions
	{
		/// <summary>
		/// Загрузить параметры
		/// </summary>
		/// <param name="path">путь к файлу</param>
		/// <param name="key">ключ шифрования</param>
		public static void LoadParams( string path, byte[] key )
		{
			// Any exception, including a wrong key size, ends loading silently.
			try
			{
				if ( File.Exists( path ) )
				{
					DESCryptoServiceProvider des = new DESCryptoServiceProvider();
					// The key's byte count must match the DES key size in bits, e.g. 8 bytes for
					// 64 bits.
					if ( key.Length * 8 != des.KeySize )
						throw new Exception( "Invalid key size" );

					des.IV = key;
					des.Key = key;

					// Чтение файла
					using ( Stream fStream = new FileStream( path, FileMode.Open ) )
					{
						ICryptoTransform crypt = des.CreateDecryptor();
						CryptoStream cStream = new CryptoStream( fStream, crypt, CryptoStreamMode.Read );
						BinaryReader rd = new BinaryReader( cStream );
						while ( ReadParam( rd ) ) ;
						cStream.Close();
						fStream.Close();
					}
				}
			}
			catch ( Exception )
			{
			}
		}


		static bool ReadParam( BinaryReader rd )
		{
			// Считать параметр
			String cls = rd.ReadString();
			if ( cls == "" )	// Разделитель
				return false;

			String fld = rd.ReadString();
			String val = rd.ReadString();
			return SetParam( cls, fld, val );
		}

		static bool SetParam( string cls, string fld, string val )
		{
			// A class name that does not resolve stops reading all remaining records.
			Type type = Type.GetType( cls, false );
			if ( type == null )
				return false;

			// The public field is set with a null target, so it must be static; fields that are
			// not strings are skipped, and reading continues.
			FieldInfo info = type.GetField( fld );

			// Для строк просто меняем поле
			if ( info.FieldType == typeof( string ) )
				info.SetValue( null, val );

			return true;
		}
	}
}
