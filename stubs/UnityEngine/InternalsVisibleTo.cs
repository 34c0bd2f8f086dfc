// Stand-in for the Unity engine: the start (stubs/Player) reads the components a scene object holds without
// making blank ones on a placeholder, as the Unity editor's inspector would.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Player")]
