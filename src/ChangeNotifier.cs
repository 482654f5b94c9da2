/// <summary>
/// Shift types, their relations, zones, appointments, priority items, list entries, label styles
/// and accounts (DataSyncJob); the Notify and __nc8d… members delete one removed item from the
/// document's file at once.
/// </summary>
internal interface ChangeNotifier
{
    void __nb3f9f348201d821e4f6492f6(Document2 document, bool insertAll);

    void __n522f870b9918720722aa9b3a(Document2 document, bool insertAll);

    void __n07702a17d0d8e6f9b833bc9b(Document2 document, bool insertAll);

    void __nb30cb6b3799378be6cacfc5c(Document2 document, bool insertAll);

    void __n4a5e8a45bb30e96d295441a5(Document2 document, bool insertAll);

    void __n29b81a5bd2f365b68fb479e1(Document2 document, bool insertAll);

    void __n8b334bec41e7e182dd1e5876(Document2 document, bool insertAll);

    void __na2319928a95b55503bb1938c(Document2 document, bool insertAll);

    void __ndca7ed420ec046e11d3c29e5(Document2 document, bool insertAll);

    void __n60a7e5bee8e5b21fed731d92(Document2 document, string version);

    void __nd89f0ce8aef22179e9b39344(Document2 document, string version);

    void __n0ee6685581ecc3631abf6c2d(Document2 document, string version);

    void __n92abbcb11511afc0617079c6(Document2 document);

    void __n3497483391be2f825becc156(Document2 document, string version);

    void __n52a29896e71118639f990073(Document2 document, string version);

    void __n0e15ec6e8e5f532b6096b7cb(Document2 document, string version);

    void __na60f037521435b9e4c62eefd(Document2 document);

    void __nc8d5827b79c5a16a157f4627(Account account, Document2 document);

    void NotifyItemRemoved(PriorityItem item, Document2 document);

    void NotifyItemAdded(ListEntry entry, Document2 document);

    void NotifySlotRemoved(ColoredSlot slot, Document2 document);

    void NotifyRemoved(LabelStyle style, Document2 document);

    void NotifyBlockRemoved(TimeBlock block, Document2 document);
}
