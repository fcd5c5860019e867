namespace CysaTo.SmartBill.Models
{
    /// <summary>
    /// Series and number that identify a document.
    /// </summary>
    public class DocumentBusinessKey
    {
        public string SeriesName { get; set; }
        public string Number { get; set; }
    }
}
