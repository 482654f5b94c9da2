/// <summary>
/// Holds five independent string labels for a shift: name, description, category, room and notes.
/// Each label has a plain getter and setter, with no validation or defaults, so every field stays
/// null until it is set.
/// </summary>
internal sealed class ShiftLabels {
    private string name;
    private string description;
    private string category;
    private string room;
    private string notes;

    public string GetName() {
        return this.name;
    }

    public void SetName(string val) {
        this.name = val;
    }

    public string GetDescription() {
        return this.description;
    }

    public void SetDescription(string val) {
        this.description = val;
    }

    public string GetCategory() {
        return this.category;
    }

    public void SetCategory(string val) {
        this.category = val;
    }

    public string GetRoom() {
        return this.room;
    }

    public void SetRoom(string val) {
        this.room = val;
    }

    public string GetNotes() {
        return this.notes;
    }

    public void SetNotes(string val) {
        this.notes = val;
    }
}
