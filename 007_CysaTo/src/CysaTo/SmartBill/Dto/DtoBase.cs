namespace CysaTo.SmartBill.Dto
{
    /// <summary>
    /// Base of every body the client sends.
    /// </summary>
    public abstract class DtoBase
    {
    }
}
