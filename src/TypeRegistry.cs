/*
 * Builds, once and in the static constructor, a table that maps each listed metric and rule type
 * to an ItemDescriptor filled from the type's MetadataAttribute. GetRegistry returns that same
 * shared dictionary, not a copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class TypeRegistry
{
    private static Dictionary<Type, ItemDescriptor> registry;

    static TypeRegistry()
    {
        SetRegistry(new Dictionary<Type, ItemDescriptor>());

        Type[] metricTypes =
        {
            typeof(PeakUsageMetric),
            typeof(PairScorer),
            typeof(ExcessHoursRule),
            typeof(ProgressCalculator),
            typeof(ValidationCheck),
            typeof(ScoreRule),
            typeof(DuplicateCountMetric),
            typeof(SharedCallCounter),
            typeof(ConflictCheck),
            typeof(StreakScorer),
            typeof(ShortTurnaroundRule),
            typeof(ItemScorer),
            typeof(ConflictCounter),
        };

        Type[] ruleTypes =
        {
            typeof(OverflowReport),
            typeof(RemainingQuota),
            typeof(AverageLoadRule),
            typeof(QueueWaitEstimator),
            typeof(ExcessItemFeeRule),
            typeof(ScoreRule2),
        };

        List<Type> allTypes = new List<Type>();
        allTypes.AddRange(metricTypes);
        allTypes.AddRange(ruleTypes);

        foreach (Type type in allTypes)
        {
            // First throws when a type lacks the attribute, and Add throws on a duplicate type.
            // Either exception inside a static constructor surfaces as a
            // TypeInitializationException on the first use of TypeRegistry.
            MetadataAttribute attribute = AttributeExtensions.GetTypeAttributes<MetadataAttribute>(type).First();

            ItemDescriptor descriptor = new ItemDescriptor();
            descriptor.SetPriority(attribute.Priority);
            descriptor.SetGroup(attribute.GetGroup());
            descriptor.SetLabel(attribute.GetLabel());
            descriptor.SetHint(attribute.GetHint());

            descriptor.SetVisible(attribute.IsVisible);

            // IsMetric comes from the type's actual base class, not from the array it was listed
            // in. For example, ProgressCalculator derives from MetricBase, so it is true.
            descriptor.SetIsMetric(typeof(MetricBase).IsAssignableFrom(type));

            GetRegistry().Add(type, descriptor);
        }
    }

    public static Dictionary<Type, ItemDescriptor> GetRegistry()
    {
        return registry;
    }

    private static void SetRegistry(Dictionary<Type, ItemDescriptor> value)
    {
        registry = value;
    }
}
