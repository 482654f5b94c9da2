using System.Resources;

/// <summary>
/// The message-text resource sets that MessageFormatter reads. Their texts are hidden and absent
/// from this build, so each set is empty (src/Resources) and every lookup finds no text.
/// </summary>
internal static class ResourceProvider
{
    private static ResourceManager resourceManager;

    internal static ResourceManager GetResourceManager()
    {
        if (resourceManager == null)
        {
            resourceManager = new ResourceManager("ResourceProvider", typeof(ResourceProvider).Assembly);
        }
        return resourceManager;
    }
}

internal static class AlternateResources
{
    private static ResourceManager resourceManager;

    internal static ResourceManager GetResourceManager()
    {
        if (resourceManager == null)
        {
            resourceManager = new ResourceManager("AlternateResources", typeof(AlternateResources).Assembly);
        }
        return resourceManager;
    }
}
