// Local stand-in of the escrow REST API, for tests and for trying the panel.
// Start: dotnet run --project stubs/EscrowApi -- --urls http://127.0.0.1:5080
EscrowApi.Server.Build(args).Run();
