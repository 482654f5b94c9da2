/*
 * A graph of ItemCollection nodes and ReportCriteria edges, scored against a folder. ComputeWeight
 * builds bindings once and caches the weighted cost sum, the raw cost sum and a feasibility flag.
 * GetRawTotal and IsFeasible trigger that computation on first use. Clone rebuilds the node and
 * edge objects and relinks them in both directions.
 */
using System.Collections.Generic;

internal sealed class TaskGraph
{
    private bool isComputed;
    private bool isFeasible;
    private Folder folder;
    private uint rawTotal;
    private CommandDelta root;
    private List<ItemCollection> nodes;
    private List<ReportCriteria> edges;
    /// <summary>
    /// Holds uint.MaxValue until ComputeWeight runs. Once isComputed is set, later changes to nodes
    /// or edges do not refresh the cached values.
    /// </summary>
    private uint weight = uint.MaxValue;

    public TaskGraph(Folder folder)
    {
        SetNodes(new List<ItemCollection>());
        SetEdges(new List<ReportCriteria>());
        SetRoot(null);
        this.folder = folder;
    }

    public CommandDelta GetRoot()
    {
        return this.root;
    }

    public void SetRoot(CommandDelta root)
    {
        this.root = root;
    }

    public TaskGraph Clone()
    {
        // The new graph starts uncomputed, and its root stays the null that the constructor sets.
        TaskGraph clone = new TaskGraph(this.folder);
        List<ItemCollection> clonedNodes = new List<ItemCollection>();
        List<ReportCriteria> clonedEdges = new List<ReportCriteria>();

        foreach (ItemCollection node in GetNodes())
        {
            // Copies keep parent and index but start with empty items, which are filled in below
            // once every edge copy exists.
            ItemCollection nodeCopy = new ItemCollection(node.GetParent());
            nodeCopy.SetIndex(node.GetIndex());
            clonedNodes.Add(nodeCopy);
        }

        foreach (ReportCriteria edge in GetEdges())
        {
            ReportCriteria edgeCopy = new ReportCriteria(edge.GetContext());
            edgeCopy.SetLevel(edge.GetLevel());
            edgeCopy.SetOwner(edge.GetOwner().Clone());
            edgeCopy.SetDates(edge.GetDates());
            edgeCopy.SetSegments(edge.GetSegments());
            clonedEdges.Add(edgeCopy);
        }

        for (int i = 0; i < GetNodes().Count; i++)
        {
            ItemCollection node = GetNodes()[i];
            for (int j = 0; j < node.GetItems().Count; j++)
            {
                // An edge's level serves as its position in the edge list, so each level must
                // equal that index. For example, an item at level 2 links clonedNodes[i] to
                // clonedEdges[2], and that edge's sessions get clonedNodes[i] back.
                clonedNodes[i].GetItems().Add(clonedEdges[node.GetItems()[j].GetLevel()]);
                clonedEdges[node.GetItems()[j].GetLevel()].GetSessions().Add(clonedNodes[i]);
            }
        }

        clone.SetEdges(clonedEdges);
        clone.SetNodes(clonedNodes);
        return clone;
    }

    public uint ComputeWeight()
    {
        if (this.isComputed)
            return this.weight;

        List<Binding> bindings = BindingBuilder.BuildBindings(GetEdges(), GetNodes(), this.folder, true, null);
        this.weight = 0u;
        this.rawTotal = 0u;
        this.isComputed = true;
        this.isFeasible = true;

        int count = bindings.Count;
        for (int i = 0; i < count; i++)
        {
            Binding binding = bindings[i];
            if (binding.IsActive())
            {
                uint cost = binding.GetCost();
                this.rawTotal += cost;
                // Example: an active binding costing 7 that is neither satisfied nor optional adds
                // 7 to rawTotal but 7000 to the weight, and marks the graph infeasible.
                if (!binding.IsSatisfied() && !binding.IsOptional())
                {
                    this.isFeasible = false;
                    cost *= 1000u;
                }
                this.weight += cost;
            }
        }

        return this.weight;
    }

    public uint GetRawTotal()
    {
        if (!this.isComputed)
            ComputeWeight();
        return this.rawTotal;
    }

    public List<ItemCollection> GetNodes()
    {
        return this.nodes;
    }

    public void SetNodes(List<ItemCollection> nodes)
    {
        this.nodes = nodes;
    }

    public List<ReportCriteria> GetEdges()
    {
        return this.edges;
    }

    public void SetEdges(List<ReportCriteria> edges)
    {
        this.edges = edges;
    }

    public bool IsFeasible()
    {
        if (!this.isComputed)
            ComputeWeight();
        return this.isFeasible;
    }
}
