using System.Data;

namespace EnovaDoKspXml.DataSets
{
    public class DS : DataSet
    {
    }

    /// <summary>
    /// The window's document list: Symbol, Nazwa and Zaznaczony (a bool's text) per row.
    /// </summary>
    public class Settings : DataSet
    {
        public Settings()
        {
            DataTable documents = Tables.Add("Documents");
            documents.Columns.Add("Symbol");
            documents.Columns.Add("Nazwa");
            documents.Columns.Add("Zaznaczony");
        }
    }
}
