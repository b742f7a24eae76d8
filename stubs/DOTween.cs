// Stands in for the DOTween tweening library, which no registry serves; src/ calls nothing of it.
namespace DG.Tweening { }
