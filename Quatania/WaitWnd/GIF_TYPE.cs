namespace WaitWnd
{
  /// <summary>The animation shown by the wait window.</summary>
  public enum GIF_TYPE
  {
    IMAGE_TAMBURO,
    IMAGE_SCRITTURA,
    IMAGE_SOLIDI3D,
    Stile001,
  }
}
