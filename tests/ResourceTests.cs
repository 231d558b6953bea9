/*
 * Runs broad load checks on the application assembly. Each class with a non-public static
 * ResourceManager must give a non-null value for every Bitmap and string property. Page.Add with
 * an empty head template must build a header whose text shows document values. Two resource-backed
 * forms must construct and dispose without error.
 */
using System;
using System.Drawing;
using System.Reflection;
using melteNor;
using melteNor.HE2;
using Xunit;

namespace HoleEditor2.Tests
{
    public class ResourceTests
    {
        [Fact]
        public void EveryStronglyTypedResourceLoads()
        {
            Assembly asm = typeof(HEdit2).Assembly;
            foreach (Type t in asm.GetTypes())
            {
                // Types without a non-public static ResourceManager are skipped.
                PropertyInfo rm = t.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.NonPublic);
                if (rm == null) continue;
                foreach (PropertyInfo p in t.GetProperties(BindingFlags.Static | BindingFlags.NonPublic))
                    if (p.PropertyType == typeof(Bitmap) || p.PropertyType == typeof(string))
                        Assert.True(p.GetValue(null) != null, t.Name + "." + p.Name);
            }
        }

        [Fact]
        public void PageAddBuildsHeaderFromDefaultTemplateWithValues()
        {
            TestDoc.Actions();
            Document doc = TestDoc.TwoCurves();
            doc.Values.SetValue("Скважина", "115-Р");
            // An empty template makes Page.Add use the built-in default header.
            HEdit2.Options.Print.HeadTemplate = "";
            HEdit2.Mode = HeMode.Page;
            Assert.True(ActionList.Execute("Page.Add"));
            var texts = new System.Collections.Generic.List<string>();
            foreach (melteNor.HE2.Print.Glyph head in doc.Pages[0].GetChilds())
                foreach (melteNor.HE2.Print.Glyph g in head.GetChilds())
                    texts.Add(((melteNor.HE2.Print.PrintTextBox)g).VisibleText);
            Assert.Contains("Скважина 115-Р", texts);
        }

        [Fact]
        public void FormsWithResourcesOpen()
        {
            using (var f = new ExceptionDialog()) { }
            using (var f = new melteNor.UI.PrintSetupForm(new System.Drawing.Printing.PrinterSettings())) { }
        }
    }
}
