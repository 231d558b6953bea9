using System.IO;

namespace melteNor.IO
{
  /// <summary>
  /// Потоковый ридер, который умеет читать строки с детектированием конца строки
  /// </summary>
  public class ComplexStreamReader : BinaryReader
  {
    /// <summary>
    /// Characters are decoded with BinaryReader's default UTF-8 encoding.
    /// </summary>
    public ComplexStreamReader(Stream stm) : base(stm)
    {
    }


    /// <summary>
    /// Чтение строки
    /// </summary>    
    public string ReadLine()
    {
      string str = "";

      bool inLine = true;
      while (inLine)
      {
        int read = Read();
        if (read == -1)
          break;
        char chr = (char)read;
        if (chr != '\r' && chr != '\n')
          str += chr;
        
        inLine = chr != '\n';
      }

      return str;
    }


    /// <summary>
    /// Чтение числа в строковом формате
    /// </summary>    
    public int ReadIntAsString()
    {
      // Throws FormatException on an empty or non-numeric line.
      return int.Parse(ReadLine());
    }
  }
}
