/*
 * Carries one integer progress value, set at construction and changeable afterwards; no ToBytes
 * override is defined here.
 */
using System;

namespace Jallalin.MeldeRo.Package{
  class ProgressPackage : CubePackage {

    private int progress;

    public int Progress {
      get { return progress; }
      set { progress = value; }
    }

    public ProgressPackage(int progress) {
      this.progress = progress;
    }
  }
}
