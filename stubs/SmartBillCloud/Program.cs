// Stand-in for the SmartBill Cloud REST API, which cannot be had here.
// Start: dotnet run --project stubs/SmartBillCloud -- --urls http://127.0.0.1:5090
SmartBillCloud.SmartBillCloudStandIn.Create(args).Run();
