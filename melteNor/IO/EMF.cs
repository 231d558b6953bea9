using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.IO;


namespace melteNor.IO
{
  /// <summary>
  /// Запись метафайла в стрим
  /// </summary>
  public static class Emf
  {
    [DllImport("gdi32.dll", EntryPoint = "GetEnhMetaFileBits")]
    static extern uint GetEnhMetaFileBits(IntPtr hemf, uint cbSize, byte[] buf);

    [DllImport("gdi32.dll", EntryPoint = "DeleteEnhMetaFile")]
    static extern bool DeleteEnhMetaFile(IntPtr hemf);


    /// <summary>
    /// Сохранение метафайла в стрим
    /// меняет позицию в стриме
    /// </summary>    
    public static void Save(Stream stm, Metafile mf)
    {
      // Works on a clone, so the caller's metafile stays usable after its handle is taken.
      Metafile emfcopy = (Metafile)mf.Clone();
      IntPtr handle = emfcopy.GetHenhmetafile();

      // Сначала размер
      uint size = GetEnhMetaFileBits(handle, 0, null);
      byte[] buf = new byte[size];

      // Потом сами данные
      GetEnhMetaFileBits(handle, size, buf);

      // запись байткода   
      stm.Write(buf, 0, (int)size);
      DeleteEnhMetaFile(handle);
      emfcopy.Dispose();
    }



    /// <summary>
    /// Сохранение метафайла в файл
    /// </summary>
    public static void Save(string filename, Metafile mf)
    {
      using (Stream stm = new FileStream(filename, FileMode.Create))
        Save(stm, mf);
    }
  }
}
