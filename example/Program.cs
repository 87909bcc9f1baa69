// Builds the scene and runs the steps given as arguments, in order, for example
// open:Settings wait:2 close:Settings wait:1
var scene = new Scene();
foreach (var step in args) scene.Do(step);
