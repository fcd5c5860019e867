// Stand-in for the MobilPay SOAP gateway (a billing service that cannot be had here).
// Start: dotnet run --project stubs/MobilPaySoap -- --urls http://127.0.0.1:5080
MobilPaySoap.MobilPayGateway.Create(args).Run();
