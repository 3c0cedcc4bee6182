using System.Runtime.InteropServices;

[assembly: Guid("ebe58669-a515-4c82-95c4-815a1bf84996")]
