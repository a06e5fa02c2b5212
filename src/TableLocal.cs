/// <summary>The table whose QR code was scanned.</summary>
public class TableLocal
{
    public string uuid { get; set; }
}
