// Menus of skin default: tree.add(id, pid, name, url, title, target) collects the nodes and
// soso(el) draws the nodes added so far into el, one link (or heading when it has no url) a line.
var tree = {
    nodes: [],
    add: function (id, pid, name, url, title, target) {
        this.nodes.push({ name: name, url: url, title: title, target: target });
    }
};
function soso(el) {
    el.innerHTML = '';
    for (var i = 0; i < tree.nodes.length; i++) {
        var n = tree.nodes[i];
        var text = n.name || n.title;
        if (!text) continue;
        var item = document.createElement(n.url ? 'a' : 'b');
        if (n.url) {
            item.href = n.url;
            item.target = n.target || '_self';
        }
        item.appendChild(document.createTextNode(text));
        el.appendChild(item);
        el.appendChild(document.createElement('br'));
    }
}
