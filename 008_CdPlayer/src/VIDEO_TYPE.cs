namespace CdPlayer
{
    // the first field of a catalogue entry; the player opens every type at its address
    public enum VIDEO_TYPE
    {
        VIDEO = 0
    }
}
