/*
 * A series name and a number, both strings, that identify a document.
 */
namespace CysaTo.SmartBill.Dto
{
    public class DocumentBusinessKeyDto
    {
        public string SeriesName { get; set; }
        public string Number { get; set; }
    }
}
