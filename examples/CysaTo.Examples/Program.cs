/*
 * Runs the local examples in order, then the MobilPay SOAP and SmartBill examples only when their
 * service URLs are passed as the first and second arguments.
 */
using CysaTo.Examples;

// Usage: dotnet run --project examples/CysaTo.Examples [MOBILPAY_SOAP_URL] [SMARTBILL_URL]
DatabaseExample.Run();
RestExample.Run();
CommonExample.Run();
await JsonMapExample.Run();
MobilPayXmlExample.Run();

if (args.Length > 0)
{
    await MobilPaySoapExample.Run(args[0]);
}
else
{
    Console.WriteLine("(no MobilPay SOAP URL given: the 006 example is skipped)");
}

if (args.Length > 1)
{
    await SmartBillExample.Run(args[1]);
}
else
{
    Console.WriteLine("(no SmartBill URL given: the 007 example is skipped)");
}
