[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("RadioRecorder.Tests")]
