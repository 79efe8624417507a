using Xunit;

// The device tests sign in, which sets the app's process-wide session (Config.CurrentUser) and
// API address (SOLRAFEN_API_URL); no two test classes may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
