namespace VelmeTro.Embedded.Hal
{
	/// <summary>
	/// Allgemeine Schnittstelle für die z.B. von der Jaltetor ausgelesenen Werte und Komponenten.
	/// Diese Schnittstelle beschreibt unter anderem alle Komponenten, die nur Werte liefern
	/// </summary>
	public interface IMicComponent
	{
		/// <summary>
		/// Unit of the component itself, next to the Unit of the microscope it belongs to.
		/// </summary>
		Unit CompUnit { get; }
		Unit Microscope { get; }
	}
}
