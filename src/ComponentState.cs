using System;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// Base for components with a lazily computed version, key and display name. Filter-backed
/// properties read the filter field.
/// </summary>
abstract class ComponentState : ComponentBase {
	#region | INTERFACE IMPLEMENTATIONS |

    public abstract uint GetVersion();

    protected abstract string BuildKey();

    protected int count;
    protected float scale;
    protected int size;
	#endregion

	#region | FIELDS |

	protected string displayName = string.Empty;

	protected string cachedKey;
    //Indicates whether the component is enabled
    protected bool isEnabled;

	protected ElementState filter;

    //Cached version number
    protected uint? version;

	#endregion

	#region | PROPERTIES |
	//----

	public bool IsEnabled {
		get {
			return this.isEnabled;
		}
	}

    //Indicates whether the component is active
    public virtual bool IsActive {
		get {
			// Defaults to the enabled flag; subclasses may override it.
			return this.isEnabled;
		}
	}

	public string DisplayName {
		get {
			//----

			if ( String.IsNullOrEmpty( displayName ) ) {
				displayName = TypeRegistry.GetRegistry()[GetType()].GetName();
			}
			return displayName;
		}
	}

	public bool HasFilter {
		get {
			// The filter must be set before any of these filter-backed properties are read, or
			// they throw.
			return this.filter.GetIsHidden();
		}
	}

	public bool IsFiltered {
		get {
			return this.filter.GetIsLocked();
		}
	}

	public int Priority {
		get {
			return this.filter.GetPriority();
		}
	}

	public uint Version {
		get {
			// Computed once and cached. Later changes are not seen unless the version is reset to
			// null.
			if ( !this.version.HasValue ) {
				this.version = this.GetVersion();
			}
			return this.version.Value;
		}
	}

	public string Key {
		get {
			//----

			if ( cachedKey == null ) 
			{	
				this.cachedKey = this.BuildKey();
			}
			return cachedKey;
		}
	}

	public virtual bool IsReady {
		get {
			return true;
		}
	}

	// The ComponentBase view: the cost is the cached version, the texts the display name and
	// the key, and a check counts as satisfied (and is left out of the warning lists) when it
	// passed.
	public uint GetId() { return Version; }
	public uint GetCount() { return Version; }
	public void Evaluate() { if ( !version.HasValue ) version = GetVersion(); }
	public string GetDisplayName() { return DisplayName; }
	public string GetCaption() { return DisplayName; }
	public string GetStatusText() { return Key; }
	public string GetDescription() { return Key; }
	public bool IsSatisfied() { return IsActive; }
	public bool IsDummy() { return IsActive; }
	bool ComponentBase.IsActive() { return IsActive; }
	public int GetPriority() { return Priority; }
	public bool GetIsFiltered() { return IsFiltered; }
	#endregion
	#region | METHODS |

	//----

	protected string FormatKey( string a, params string[] e ) {
		return LocalizedText.GetTextUnflagged( a, e );
	}
	#endregion
}
