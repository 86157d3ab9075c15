// Part of the WhiteboxTools stand-in (see WBT.cs): the runs the parts ask for.
namespace WBTManager
{
  public enum WBT_CALC { TINGRIDDING, BACWAT, STRAHLER }
}
