using System;
using Microsoft.Win32;


namespace melteNor
{
  /// <summary>
  /// Class used to facilitate (un-)registration of file extensions with
  /// Windows.  Use this to have your application associated with a
  /// given filetype.
  /// </summary>
  public class FileAssociation
  {
    // string representing the file type (should be unique
    // across the registry)
    private string _filetype;

    /// <summary>
    /// Instances keep only the file type name; the extension is passed to each call.
    /// </summary>
    public FileAssociation(string filetype)
    {
      _filetype = filetype;
    }


    public string FileType
    {
      get { return _filetype; }
    }


    /// <summary>
    /// Whether the file type is registered or not
    /// </summary>    
    public bool IsRegistered(string extension)
    {
      // Case-insensitive comparison; an extension with no key or no default value gives "" and
      // never matches a non-empty type.
      return Registered(extension).ToUpper() == FileType.ToUpper();
    }


    /// <summary>
    /// Register a file extension for this application and
    /// using default filetype
    /// </summary>
    /// <param name="extension">file extension to register</param>
    public void Register(string extension)
    {
      Register(extension, FileType);
    }


    /// <summary>
    /// Determine what registryentry the extension is registered to.
    /// </summary>
    /// <param name="extension"></param>
    /// <returns></returns>
    public string Registered(string extension)
    {
      // Reads the default value of HKCR\<extension>, which names the file type the extension
      // points to.
      RegistryKey key = Registry.ClassesRoot.OpenSubKey(extension);
      if (key == null)
        return "";
      else
      {
        string d = key.GetValue("", "").ToString();
        key.Close();
        return d;
      }
    }


    /// <summary>
    /// Register a file extension for this application
    /// </summary>
    /// <param name="extension">file extension to register</param>
    /// <param name="filetype">file type to associate the extension with</param>
    public void Register(string extension, string filetype)
    {
      // CreateSubKey opens an existing key too, so registering again only overwrites the default
      // value.
      RegistryKey exttorootKey = Registry.ClassesRoot.CreateSubKey(extension);
      if (exttorootKey == null)
        throw new Exception("Не могу ткрыть ключ реестра " + extension);
      // Writing HKCR usually requires administrator rights; without them this throws.
      exttorootKey.SetValue("", filetype, RegistryValueKind.String);
      exttorootKey.Close();
    }


    /// <summary>
    /// Remove the file extension from the registery.
    /// WARNING: only do this if nobody else is using the extension.
    /// </summary>
    /// <param name="extension">file extension to remove</param>
    public void UnRegister(string extension)
    {
      // Delete the key instead of trying to change it
      Registry.ClassesRoot.DeleteSubKeyTree(extension);
    }


    /// <summary>
    /// Write to the registry the Application associated
    /// with this file. Needs to be run at least once after registering.
    /// </summary>
    /// <param name="cmd">command to execute</param>
    /// <param name="description">description</param>
    /// <param name="icon">icon</param>
    public void Update(string cmd, string description, string icon)
    {
      // All registry errors are swallowed, so a failed update gives the caller no signal.
      try
      {
        // The trailing backslash lets the subkey names below be appended directly.
        string cs = string.Format("HKEY_CLASSES_ROOT\\{0}\\", FileType);

        // Write to the registry: HKCR\<FileType>\Shell\Open\Command "cmd"
        Registry.SetValue(cs, "", description, RegistryValueKind.String);
        Registry.SetValue(cs + @"DefaultIcon", "", icon, RegistryValueKind.String);
        Registry.SetValue(cs + @"Shell\Open\command", "", cmd, RegistryValueKind.String);
      }
      catch (Exception)
      {
      }
    }


  }
}
