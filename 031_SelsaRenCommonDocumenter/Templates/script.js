// A section's link shows or hides it; the link at the top (collapseImage) does so for every section of the page,
// hiding them while its image is collapse.gif.
function SetCollapseImage(image, collapsed) {
    image.src = image.src.replace(collapsed ? "collapse.gif" : "expand.gif", collapsed ? "expand.gif" : "collapse.gif");
}
function ExpandCollapse(link, id) {
    var section = document.getElementById(id);
    var collapse = section.style.display != "none";
    section.style.display = collapse ? "none" : "";
    SetCollapseImage(link.getElementsByTagName("img")[0], collapse);
    return false;
}
function ExpandCollapseAll(src) {
    var collapse = src.indexOf("collapse.gif") != -1;
    var divs = document.getElementsByTagName("div");
    for (var i = 0; i < divs.length; i++)
        if (divs[i].className == "Section")
            divs[i].style.display = collapse ? "none" : "";
    var images = document.getElementsByTagName("img");
    for (var i = 0; i < images.length; i++)
        if (images[i].className == "collapse" || images[i].id == "collapseImage")
            SetCollapseImage(images[i], collapse);
    return false;
}
window.onload = function () {
    if (document.getElementById("collapseImage")) {
/*COLLAPSESECTIONS*/
    }
};
