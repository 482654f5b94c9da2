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

	public virtual bool IsReady() {
		return true;
	}
	#endregion
	#region | METHODS |

	//----

	protected string FormatKey( string a, string[] e ) {
		return LocalizedText.GetTextUnflagged( a, e );
	}
	#endregion
}
