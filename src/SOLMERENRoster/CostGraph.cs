/*
 * Holds a roster graph of shift nodes and guard edges linked in both directions, and sums its cost
 * by having RosterComponentFactory build components for each person. Compute runs once per
 * instance and keeps its totals; GetRawTotal and IsExact call it on demand. A per-person cache
 * keyed by OwnerName stores the weighted and raw sums of people whose components are all ready,
 * and Clone copies this cache into the new graph. When a root is set, anyone it involves skips the
 * cache and is recomputed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace SOLMERENRoster
{
    /// <summary>
    /// Stocke une grille de roulement
    /// </summary>
    sealed class CostGraph
    {
        /// <summary>
        /// Initialise une nouvelle instance de la classe.
        /// </summary>
        public CostGraph(RosterGroup group, List<EmployeeRosterItem> edges, List<ShiftEditor> nodes)
        {
            SetNodes(nodes);
            SetEdges(edges);
            // With no root, every person may be served from the cache.
            SetRoot(null);

            this.group = group;
            this.cache = new Dictionary<string, TickSpan>();
        }

        /// <summary>
        /// L'état surchargé
        /// </summary>
        public ShiftSwap GetRoot()
        {
            return this.root;
        }
        /// <summary>
        /// L'état
        /// </summary>
        public void SetRoot(ShiftSwap root)
        {
            this.root = root;
        }
        /// <summary>
        /// Crée un clone de la matrice
        /// </summary>
        public CostGraph Clone()
        {
            List<ShiftEditor> nodes = new List<ShiftEditor>(this.GetNodes().Count);
            List<EmployeeRosterItem> edges = new List<EmployeeRosterItem>(this.GetEdges().Count);

            ShiftEditor nodeCopy;
            foreach (ShiftEditor node in this.GetNodes())
            {
                nodeCopy = new ShiftEditor(node);
                nodes.Add(nodeCopy);
            }
            EmployeeRosterItem edgeCopy;
            foreach (EmployeeRosterItem edge in this.GetEdges())
            {
                edgeCopy = new EmployeeRosterItem(edge);
                edges.Add(edgeCopy);
            }

            // Links are rebuilt by position: each entry's GetSequence is used as its index in the
            // edge list, so an entry with sequence 3 links to edges[3]. Sequences must therefore
            // match list positions.
            for (int i = 0; i < this.GetNodes().Count; i++)
            {
                ShiftEditor source = this.GetNodes()[i];

                for (int j = 0; j < source.GetEntries().Count; j++)
                {
                    nodes[i].GetEntries().Add(edges[source.GetEntries()[j].GetSequence()]);
                    edges[source.GetEntries()[j].GetSequence()].GetEntries().Add(nodes[i]);
                }
            }

            CostGraph copy = new CostGraph(this.group, edges, nodes);
            // The dictionary is copied, so cache entries added or removed in the clone do not
            // affect this graph.
            copy.cache = new Dictionary<string, TickSpan>(this.cache);

            return copy;
        }
        /// <summary>
        /// Calcule les coûts
        /// </summary>
        public uint Compute()
        {
            // After the first run, the stored total is returned; nothing in this class clears
            // computed.
            if (this.computed)
            {
                return this.total;
            }

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            this.total = 0;
            this.rawTotal = 0;
            // The flag is set before summing, so the totals are built only once per instance.
            this.computed = true;
            this.isExact = true;

            foreach (EmployeeRosterItem edge in this.GetEdges())
            {
                // Edges contribute their employee's cost and nodes their assignment's; the flag
                // marks which kind each cost comes from.
                this.AddCost(edge.GetEmployee(), true);
            }

            foreach (ShiftEditor node in this.GetNodes())
            {
                this.AddCost(node.GetAssignment(), false);
            }

            stopwatch.Stop();

            return this.total;
        }
        /// <summary>
        /// Retourne le coût brut de la matrice, calculé si besoin
        /// </summary>
        public uint GetRawTotal()
        {
            if (!this.computed)
            {
                this.Compute();
            }

            return this.rawTotal;
        }
        /// <summary>
        /// Liste des roulements
        /// </summary>
        public List<ShiftEditor> GetNodes()
        {
            return this.nodes;
        }
        /// <summary>
        /// Liste des roulements
        /// </summary>
        void SetNodes(List<ShiftEditor> nodes)
        {
            this.nodes = nodes;
        }
        /// <summary>
        /// Liste des gardes
        /// </summary>
        public List<EmployeeRosterItem> GetEdges()
        {
            return this.edges;
        }
        /// <summary>
        /// Liste des gardes
        /// </summary>
        void SetEdges(List<EmployeeRosterItem> edges)
        {
            this.edges = edges;
        }
        /// <summary>
        /// Le calcul de la matrice est-il exact, sans coût pénalisé
        /// </summary>
        public bool IsExact()
        {
            if (!this.computed)
            {
                this.Compute();
            }

            return this.isExact;
        }
        bool computed;
        bool isExact;
        RosterGroup group;
        /// <summary>
        /// Starts at the largest uint, and Compute resets it to 0 before summing.
        /// </summary>
        uint total = 0xFFFFFFFF;

        /// <summary>
        /// Calcule le coût d'une personne
        /// </summary>
        /// <param name="person">Personne dont le coût est calculé</param>
        /// <param name="isGuard">Vrai si la personne provient d'une garde</param>
        void AddCost(DataRepository person, bool isGuard)
        {
            bool useCache = true;

            // People involved in the root state bypass their cache entry and are recomputed.
            if (this.GetRoot() != null && this.GetRoot().InvolvesPerson(person))
            {
                useCache = false;
            }

            if (useCache && this.cache.ContainsKey(person.OwnerName()))
            {
                TickSpan cached = this.cache[person.OwnerName()];
                this.total += cached.GetStartTicks();
                this.rawTotal += cached.GetEndTicks();

                // The result stays exact only if the cached person had no penalised component.
                this.isExact = this.isExact && !(cached.IsEnabled());
                return;
            }

            // Any stale entry is dropped before rebuilding, so a partial sum is not added on top
            // of it.
            this.cache.Remove(person.OwnerName());

            List<ComponentBase> components = RosterComponentFactory.CreateComponents(this.GetEdges(), this.GetNodes(), this.group, true, person);

            Stopwatch stopwatch;
            bool allReady = true;

            foreach (ComponentBase component in components)
            {
                stopwatch = new Stopwatch();
                stopwatch.Start();
                uint cost = component.GetVersion();
                stopwatch.Stop();

                this.rawTotal += cost;

                uint weightedCost = cost;

                // An inactive component without a filter is penalised 1000 times. A raw cost of 7
                // adds 7 to rawTotal and 7000 to total, and the result is marked inexact.
                if (!(component.IsActive()) && !(component.HasFilter))
                {
                    this.isExact = false;
                    weightedCost *= 1000;
                }

                this.total += weightedCost;

                // A person is cached only when all their components are ready. Otherwise the person
                // gets no entry and is recomputed on every call.
                allReady = allReady && component.IsReady;
                if (component.IsReady)
                {
                    if (this.cache.ContainsKey(person.OwnerName()))
                    {
                        TickSpan span = this.cache[person.OwnerName()];

                        span.SetStartTicks(span.GetStartTicks() + weightedCost);
                        span.SetEndTicks(span.GetEndTicks() + cost);
                        // Enabled records whether any penalty applied; the cached path reads it
                        // back to keep isExact correct.
                        span.SetEnabled(span.IsEnabled() || !(cost == weightedCost));
                    }
                    else
                    {
                        TickSpan span = new TickSpan();
                        span.SetStartTicks(weightedCost);
                        span.SetEndTicks(cost);
                        span.SetEnabled(!(cost == weightedCost));

                        this.cache[person.OwnerName()] = span;
                    }
                }
            }

            if (!allReady)
            {
                this.cache.Remove(person.OwnerName());
            }
        }
        /// <summary>
        /// Matrice surchargée : état en cours
        /// </summary>
        ShiftSwap root;

        System.Collections.Generic.List<ShiftEditor> nodes;

        System.Collections.Generic.List<EmployeeRosterItem> edges;

        uint rawTotal;

        System.Collections.Generic.Dictionary<string, TickSpan> cache;

        /// <summary>
        /// Retourne une chaine représentant l'objet
        /// </summary>
        public override string ToString()
        {
            if (this.GetRoot() != null)
            {
                // The text shows the root together with the raw total once computed, or a resource
                // placeholder before that.
                return string.Format(ResourceStrings.grv(2000336630), this.GetRoot().ToString(), (this.computed ? this.rawTotal.ToString() : ResourceStrings.grv(2000336621)));
            }

            return ResourceStrings.grv(2000336621);
        }
    }
}
