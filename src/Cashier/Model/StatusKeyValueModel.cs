/*
 * Extends KeyValueModel with three notifying properties: IsDelKey and IsCustomPayHotKey, which
 * both start false, and a numeric Id. Each setter ignores an unchanged value and otherwise raises
 * RaisePropertyChanged with the property's name.
 */
namespace Cashier.Model;

public class StatusKeyValueModel : KeyValueModel
{
    bool _isDelKey = false;
    public bool IsDelKey
    {
        get { return _isDelKey; }
        set
        {
            if (_isDelKey == value)
                return;
            _isDelKey = value;
            RaisePropertyChanged(nameof(IsDelKey));
        }
    }

    bool _isCustomPayHotKey = false;
    public bool IsCustomPayHotKey
    {
        get { return _isCustomPayHotKey; }
        set
        {
            if (_isCustomPayHotKey == value)
                return;
            _isCustomPayHotKey = value;
            RaisePropertyChanged(nameof(IsCustomPayHotKey));
        }
    }

    long _id;
    public long Id
    {
        get { return _id; }
        set
        {
            if (_id == value)
                return;
            _id = value;
            RaisePropertyChanged(nameof(Id));
        }
    }
}
