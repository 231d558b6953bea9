/*
 * PathOptions gives the program's file locations: the folder of the executable, and a per-user
 * settings folder under ApplicationData with the files derived from it. The constructor makes sure
 * the user folder and its Curves subfolder exist. ReadWrite either loads or saves the folder
 * settings and the Extension pairs, depending on the direction of the SimpleXml. GetKey builds
 * eight bytes from the C: volume serial number and the total disk size.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace melteNor.HE2
{
  //
  // Пути
  //
  public class PathOptions
  {
    public string DocFolder = "";
    public string ExportFolder = "";
    public string HeadFolder = "";
    
    /// <summary>
    /// The reference is readonly, but its contents are filled by ReadWrite.
    /// </summary>
    public readonly ValueCollection ShellBackUp = new ValueCollection();
    
    public PathOptions()
    {
      // проверяем существование папок
      
      if (!Directory.Exists(User))
      {
        // User is created before Curves, which lies inside it.
        Directory.CreateDirectory(User);
      }
      
      if (!Directory.Exists(Curves))
      {
        Directory.CreateDirectory(Curves);
      }
    }
    
    // Путь к HEdit2.exe
    public string Exe
    {
      // The full path of the running WinForms executable.
      get { return System.Windows.Forms.Application.ExecutablePath; }
    }
    
    // Путь к папке HEdit2
    public string Bin
    {
      get { return Path.GetDirectoryName(Exe); }
    }
    
    // Папка настроек пользователя
    public string User
    {
      // Rebuilt from the ApplicationData folder on every access, and every other user path is
      // derived from it.
      get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Настройки HoleEditor2"; }
    }
    
    // Help файл
    public string Help
    {
      get { return Bin + @"\help.chm"; }
    }
    
    // XML файл настроек
    public string Options
    {
      get { return User + @"\Options.xml"; }
    }
    
    // папка с кривыми
    public string Curves
    {
      get { return User + @"\Curves"; }
    }
    
    // кривые по умолчанию
    public string DefaultCurve
    {
      get { return User + @"\DefaultCurve.xml"; }
    }
    
    // файл лицензии
    public string LicKey
    {
      get { return User + @"\licence.key"; }
    }
    
    public void ReadWrite(melteNor.IO.SimpleXml xml)
    {
      // One call serves both directions, with the current field value passed as the fallback.
      DocFolder    = xml.InnerText("Document", DocFolder);
      ExportFolder = xml.InnerText("Export",   ExportFolder);
      HeadFolder   = xml.InnerText("Head",     HeadFolder);
      
      if (xml.IsReading)
      {
        foreach (melteNor.IO.SimpleXml el in xml.Nodes("Extension"))
        {
          // Each Extension node becomes one entry, with Ext as the key and OldValue as the value.
          ShellBackUp.SetValue(el.AttributeText("Ext", ""), el.AttributeText("OldValue", ""));
        }
      }
      else
      {
        foreach (ValueItem v in ShellBackUp)
        {
          // One Extension node is written per stored entry.
          melteNor.IO.SimpleXml el = xml.AddNode("Extension");
          el.AttributeText("Ext", v.Key);
          el.AttributeText("OldValue", v.Value);
        }
      }
    }
    
    // уникальный ключ рабочей станции
    [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern bool GetVolumeInformation(string drive,
                                                    StringBuilder volumeName,
                                                    int volumeNameBufLen,
                                                    out int volSerialNumber,
                                                    out int maxFileNameLen,
                                                    out int fileSystemFlags,
                                                    StringBuilder fileSystemName,
                                                    int fileSystemNameBufLen);
    
    [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern bool GetDiskFreeSpaceEx(string drive,
                                                  out Int64 freeBytesForUser,
                                                  out Int64 totalBytes,
                                                  out Int64 freeBytes);
    
    public static byte[] GetKey()
    {
      string drive = "C:\\";
      
      StringBuilder volume_name = new StringBuilder(50);
      StringBuilder fs_name     = new StringBuilder(50);
      Int32 volume_id, name_len, flags;
      // Both name buffers hold 50 characters. The return value is not checked.
      GetVolumeInformation(drive, volume_name, 50, out volume_id, out name_len, out flags, fs_name, 50);
      
      Int64 freeBytesAvailable, totalNumberOfBytes, totalNumberOfFreeBytes;
      GetDiskFreeSpaceEx(drive, out freeBytesAvailable, out totalNumberOfBytes, out totalNumberOfFreeBytes);
      
      Int64 l = volume_id;
      // The volume serial is shifted into the upper 32 bits and then combined by OR with the total
      // byte count.
      l <<= 32;
      l |= totalNumberOfBytes;
      
      // BitConverter gives the eight bytes in the machine's byte order.
      return BitConverter.GetBytes(l);
    }
  }
}
