/*
 * Defines the two concrete text formats: tab-separated .txt and semicolon-separated .csv. Saving a
 * CSV file first asks the user for a comma or a semicolon and stores the choice in Delimiter. The
 * choice stays on this adapter instance for later saves and opens. Cancelling writes nothing and
 * returns without an error.
 */
using System;
using melteNor.UI;

namespace melteNor.HE2.IO
{
    public class TxtAdapter : TextAdapter
    {
        public TxtAdapter()
            : base("Текстовый файл", ".txt", "\t")
        { }
    }

    public class CsvAdapter : TextAdapter
    {
        public CsvAdapter()
            : base("csv таблица", ".csv", ";")
        {}
        public override void SaveFile(string filename, Document doc)
        {
            RadioForm frm = new RadioForm("CSV", "Выберите разделитель столбцов");
            frm.setItems(new string[] {"Разделитель запятая", "Разделитель точка с запятой"});
            if (frm.Execute())
            {
                switch (frm.Selected)
                {
                    case 0: Delimiter = ","; break;
                    case 1: Delimiter = ";"; break;
                    default:
                        throw new Exception("Ошибка выбора разделителя");
                }
                base.SaveFile(filename, doc);
            }
        }
    }
}
