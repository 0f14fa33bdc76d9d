using System.Windows.Forms;

namespace VelmeTro.Embedded
  {
   /// <summary> 
    /// Entry-Point interface for the plugin.
    /// </summary>
  public interface iConnenction 
    {

    /// <summary>
    /// Called by the host to set up the plugin's decoders and buttons.
    /// </summary>
    void ConfigureDecoders() ;

    void ConfigureButtons() ;
    }
  }
