/*
 * Maps a 1-based brightness level to a raw display brightness on the hardware model and back. The
 * constructor fills a 17-entry table rising ever faster from a derived minimum to the model's
 * maximum, then applies the saved level.
 */
using System;
using System.Collections.Generic;

using VelmeTro.WinCE.HelperClasses;


namespace VelmeTro.Embedded.Hal
{
  public class EHALDisplay
  {
    #region private data

    HardwareModel _hwmodel;
    private int _nMaxDisplayBrighness;
    private int _nMinDisplayBrightness;
    private List<int> _nBrightnessList = new List<int>();


    private static class DisplayConsts
    {
        public const int BrightnessRange = 17;
        public const Double MinBrighnessPercent = 0.136;
        public const int PotenzBasis = 25;
    }
    #endregion private data

    public EHALDisplay(HardwareModel hwmodel)
    {
      _hwmodel = hwmodel;
      _nMaxDisplayBrighness = _hwmodel.MaxDisplayBrightness;
      // The minimum is 13.6 percent of the maximum, truncated: a maximum of 1000 gives 136.
      _nMinDisplayBrightness = (int)(_hwmodel.MaxDisplayBrightness * DisplayConsts.MinBrighnessPercent);
      FillBrightnessList();
      // Must follow FillBrightnessList, because the setter reads from the table; a saved level
      // outside 1 to 17 leaves the hardware unchanged.
      this.Brightness = AppSettings.DisplayBrightnes;

     
    }

    private void FillBrightnessList()
    {
      for (int index = 1; index <= DisplayConsts.BrightnessRange; index++)
      {
        Double Linper = ((_nMaxDisplayBrighness - _nMinDisplayBrightness) / (Double)DisplayConsts.BrightnessRange) * index;
        Double Potper = Math.Pow(DisplayConsts.PotenzBasis, ((Double)index / DisplayConsts.BrightnessRange) - 1);
        // Linear share times 25^(index/17 - 1), plus the minimum: for 136 to 1000, level 1 gives
        // (int)(50.8*0.048)+136 = 138 and level 17 gives exactly 1000.
        int nBrightness = (int)(Linper * Potper) + _nMinDisplayBrightness;

        if (nBrightness > _nMaxDisplayBrighness)
          nBrightness = _nMaxDisplayBrighness;

        _nBrightnessList.Add(nBrightness);
      }
    }
    #region properties

    public int Brightness
    {
      get
      {
        if (_hwmodel != null)
        {
          if (_nBrightnessList != null)
            return _nBrightnessList.IndexOf(_hwmodel.DisplayBrightness) + 1;
          else
            return -1;
        }

        return -1;
      }
      set
      {
        if (_hwmodel != null && value >= 1 && _nBrightnessList.Count >= value)
          _hwmodel.DisplayBrightness = _nBrightnessList[value - 1];
      }
    }
    #endregion properties
    #region public Interface

    public void BacklightOn()
    {
        if (_hwmodel != null)
          _hwmodel.BacklightOn();
    }

    public void BacklightOff()
    {
        if (_hwmodel != null)
          _hwmodel.BacklightOff();
    }



    #endregion public Interface
  }
}
