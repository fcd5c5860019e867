using CysaTo.Examples;

// Usage: dotnet run --project examples/CysaTo.Examples [MOBILPAY_SOAP_URL] [SMARTBILL_URL]
DatabaseExample.Run();
RestExample.Run();
CommonExample.Run();
await JsonMapExample.Run();
