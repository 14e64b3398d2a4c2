/*
 * Declares the reset, activation and highlight calls action buttons implement.
 */
using UnityEngine;

public interface ISActionButton
{
    void reset();
    void setActive(bool _active, bool _available = true);
    void setExtra(bool _active, Color _color, bool _allImages = false);
}
