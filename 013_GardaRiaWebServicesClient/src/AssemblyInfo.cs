using System.Runtime.CompilerServices;

// 010 (Diagnostic) and 011 (TalnenorServerClient) use the internal service types.
[assembly: InternalsVisibleTo("Diagnostic")]
[assembly: InternalsVisibleTo("TalnenorServerClient")]
[assembly: InternalsVisibleTo("GardaRiaWebServicesClient.Tests")]
