/// <summary>
/// Holds one spawn row: the time in seconds from pattern start at which it fires, one item name per
/// column, and an enabled flag that the spawner clears once the row has fired.
/// </summary>
public class ItemLines {
	public float time;
	public string[] itemsNames;
	public bool enabled;
	
	public ItemLines (float time, string[] itemsNames) {
		this.time = time;
		this.itemsNames = itemsNames;
		this.enabled = true;
	}
	
	public void ReEnableItem () {
		enabled = true;
	}
	
	public override string ToString () {
		// Reads the first three names, so it needs at least three.
		return itemsNames[0] + "\t\t" + itemsNames[1] + "\t\t" + itemsNames[2] + "\t (" + time.ToString() + ")";
	}
}
