/*
 * Contract for components exposing two Unit values: CompUnit and Microscope.
 */
namespace VelmeTro.Embedded.Hal
{
  public interface IMicComponent
  {
    Unit CompUnit { get; }
    Unit Microscope { get; }
  }
}
