// Stand-in for the provider's web API (not the provider's code). Start it with
//   dotnet run --project stubs/ProviderApi -- --urls http://127.0.0.1:5080
// and point the app at it with SOLRAFEN_API_URL=http://127.0.0.1:5080.
SolraFen.ProviderApi.Server.Build(args).Run();
